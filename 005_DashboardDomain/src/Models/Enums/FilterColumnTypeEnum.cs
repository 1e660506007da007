/*
 * Column data kinds used by filters: Text, Number and Date, numbered 1 to 3.
 */
namespace Dashboard.Domain.Models.Enums
{
    public enum FilterColumnTypeEnum
    {
        Text = 1,
        Number = 2,
        Date = 3
    }
}
