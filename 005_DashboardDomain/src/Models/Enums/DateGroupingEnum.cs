/*
 * Date buckets for grouping; Hourly is 5, after Year, so the numbers are not ordered by bucket
 * size.
 */
namespace Dashboard.Domain.Models.Enums
{
    public enum DateGroupingEnum
    {
        Day = 1,
        Week = 2,
        Month = 3,
        Year = 4,
        Hourly = 5
    }
}
