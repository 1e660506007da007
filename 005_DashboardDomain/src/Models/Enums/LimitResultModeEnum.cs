/*
 * Result limiting: None (0, the default), Top rows or Lowest rows.
 */
namespace Dashboard.Domain.Models.Enums
{
    public enum LimitResultModeEnum
    {
        None = 0,
        Top = 1,
        Lowest = 2
    }
}
