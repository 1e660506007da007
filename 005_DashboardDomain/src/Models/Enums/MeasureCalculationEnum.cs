/*
 * Measure calculations passed to GenerateAggregateFunctionStatement; its numbering differs from
 * AggregateEnum, where Sum is 1 rather than 3.
 */
namespace Dashboard.Domain.Models.Enums
{
    public enum MeasureCalculationEnum
    {
        Count = 1,
        Avg = 2,
        Sum = 3,
        CountDistinct = 4
    }
}
