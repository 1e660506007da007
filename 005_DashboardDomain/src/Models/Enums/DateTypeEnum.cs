/*
 * Marks a date as a start, an end or neither; None is 0 and is the default.
 */
namespace Dashboard.Domain.Models.Enums
{
    public enum DateTypeEnum
    {
        None = 0,
        StartDate = 1,
        EndDate = 2
    }
}
