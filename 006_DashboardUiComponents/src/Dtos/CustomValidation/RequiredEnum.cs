/*
 * Validation attribute that accepts a value only if it is a declared member of T.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace Dashboard.UiComponents.Dtos.CustomValidation;

public class RequiredEnum<T> : ValidationAttribute
    where T : struct, Enum
{
    public override bool IsValid(object value)
    {
        // For example, with members 1 and 2, an unset value of 0 fails.
        var val = (int)value;
        return Enum.GetValues<T>().Cast<int>().Contains(val);
    }
}
