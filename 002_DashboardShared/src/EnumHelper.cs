/*
 * Builds display lists of enum members, with PascalCase names split into words, and checks whether
 * an integer equals the value of a defined member of an enum type.
 */
namespace Dashboard.Shared;

public static class EnumHelper
{
    public static List<(T Value, string Description)> GetEnumList<T>()
        where T : struct, Enum
    {
        // A space goes before every uppercase letter and the leading space is trimmed, so
        // InProgress becomes "In Progress" and a run like ABC becomes "A B C".
        return Enum.GetNames<T>().Select(x => (Enum.Parse<T>(x), String.Concat(x.Select(y => char.IsUpper(y) ? $" {y}" : y.ToString()))
            .TrimStart(' '))).ToList();
    }

    public static bool IsNumberValidEnumValue<T>(int Number)
        where T : struct, Enum
    {
        return Enum.GetValues<T>().Cast<int>().Contains(Number);
    }

    public static bool IsNumberValidEnumValue<T>(object EnumValue)
        where T : struct, Enum
    {
        int Number = (int) EnumValue;
        return Enum.GetValues<T>().Cast<int>().Contains(Number);
    }

    public static string GetEnumName(Enum enumValue)
    {
        return String.Concat(enumValue.ToString().Select(y => char.IsUpper(y) ? $" {y}" : y.ToString())).TrimStart(' ');
    }
}
