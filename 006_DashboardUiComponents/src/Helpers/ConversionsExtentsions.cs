/*
 * ToGuid returns Guid.Empty for null and lets Guid.Parse throw on malformed text; Or substitutes a
 * default for null or empty strings.
 */
namespace Dashboard.UiComponents.Helpers;

public static class ConversionsExtentsions
{
    public static Guid ToGuid(this string value)
    {
        if (value != null)
            return Guid.Parse(value);

        else
            return Guid.Empty;
    }

    public static string Or(this string value,string defaultValue) => string.IsNullOrEmpty(value) ? defaultValue : value;

}
