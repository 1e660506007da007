/*
 * Reflection helpers for enums: they list values paired with DisplayAttribute names and check
 * whether an int matches a declared value.
 */
namespace Dashboard.UiComponents.Helpers
{
    using System;
    using System.Collections.Generic;
	    using System.ComponentModel.DataAnnotations;
	    using System.Linq;
	    using System.Reflection;
	    public static class EnumHelper
    {
        public static List<(T Enum, string DisplayName)> GetEnumList<T>()
            where T : struct, Enum
        {
            return Enum.GetValues<T>()
                .Select(x => (x, x.GetDisplayName()))
                .ToList();
        }

        public static bool IsNumberValidEnumValue<T>(int Number)
        where T : struct, Enum
    {
        // The int cast expects an int-backed enum. A flags combination such as 3, made from 1 and
        // 2, returns false unless 3 is itself declared.
        return Enum.GetValues<T>().Cast<int>().Contains(Number);
    }

    public static bool IsNumberValidEnumValue<T>(object EnumValue)
    where T : struct, Enum
    {
        int Number = (int)EnumValue;
        return Enum.GetValues<T>().Cast<int>().Contains(Number);
    }
    /// <summary>
    /// A value with no matching member, such as a flags combination, falls back to ToString.
    /// </summary>
    public static string GetDisplayName(this Enum enumValue)
        {
            return enumValue.GetType().GetMember(enumValue.ToString())
            .FirstOrDefault()?.GetCustomAttribute<DisplayAttribute>()
                    ?.GetName() ??  enumValue.ToString();
        }
    }
}
