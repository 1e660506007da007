/*
 * Converts strings to Guids, giving Guid.Empty for null, and reads the current user's identity
 * name as a Guid.
 */
using Microsoft.AspNetCore.Http;

namespace Dashboard.Shared;

public static class ConversionsExtentsions
{
    public static Guid ToGuid(this string value)
    {
        if (value is not null)
            return Guid.Parse(value);
        return Guid.Empty;
    }

    public static Guid GetUserGuid(this HttpContext value)
    {
        return value.User.Identity.Name.ToGuid();
    }
}
