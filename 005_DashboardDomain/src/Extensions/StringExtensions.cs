/*
 * Treats null, empty and whitespace-only strings alike, even on null receivers.
 */
namespace Dashboard.Domain.Extensions;

public static class StringExtensions
{
    public static bool IsEmptyString(this string value)
    {
        return string.IsNullOrWhiteSpace(value);
    }
}
