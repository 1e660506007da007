/*
 * Aggregate functions numbered 1 to 6; with no zero member, default(AggregateEnum) names no
 * function.
 */
namespace Dashboard.Domain.Models.Enums
{
    public enum AggregateEnum
    {
        Sum = 1,
        Count = 2,
        Countdistinct = 3,
        Avg = 4,
        Min = 5,
        Max = 6
    }
}
