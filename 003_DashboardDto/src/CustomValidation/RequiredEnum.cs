/*
 * Passes only values whose int form matches a member of T, so an unset 0 fails unless T defines 0.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace Dashboard.Dto.CustomValidation
{
    public class RequiredEnum<T> : ValidationAttribute where T : struct, Enum
    {
        public override bool IsValid(object value)
        {
            return Enum.GetValues<T>().Cast<int>().Contains((int)value);
        }
    }
}
