/*
 * Authentication source; Database is 0, so it is the default value.
 */
namespace Dashboard.Domain.Models.Enums
{
    public enum AuthenticateModeEnum
    {
        Database = 0,
        ActiveDirectory = 1
    }
}
