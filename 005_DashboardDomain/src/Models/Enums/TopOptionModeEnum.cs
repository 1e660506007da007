/*
 * Selects the top-option behaviour; Default is 0 and OldMode is 1.
 */
namespace Dashboard.Domain.Models.Enums
{
    public enum TopOptionModeEnum
    {
        Default = 0,
        OldMode = 1
    }
}
