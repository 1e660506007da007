/*
 * Comparison operators for dates, Equal through LessThanEqual, numbered 1 to 5.
 */
namespace Dashboard.Domain.Models.Enums
{

    public enum DateConditionEnum
    {
        Equal = 1,
        GreaterThan = 2,
        GreaterThanEqual = 3,
        LessThan = 4,
        LessThanEqual = 5
    }
}
