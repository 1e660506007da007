/*
 * A date filter whose GetData ignores both arguments and returns one default date, wrapped as a
 * list holding a single one-element string array and formatted dd-MMM-yyyy. A set
 * DefaultSubtractDays takes precedence over DateType.
 */
using Dashboard.Domain.Interfaces;
using Dashboard.Domain.Interfaces.Repositeries;
using Dashboard.Domain.Interfaces.Strategies;
using Dashboard.Domain.Models.Enums;

namespace Dashboard.Domain.Models.Filters;

public class DateFilter : Filter, IFilterData
{
    public string ColumnName { get; set; }

    public DateConditionEnum DateCondition { get; set; }

    public DateTypeEnum DateType { get; set; }

    public int? DefaultSubtractDays { get; set; }

    public Task<object> GetData(IDynamicStreamRepository dynamicStreamRepository, IQueryRunnerStrategy queryRunnerStrategy)
    {
        object? returnData = null;
        if (!DefaultSubtractDays.HasValue)
        {
            // StartDate gives 44 months before now and EndDate gives today. Any other DateType
            // leaves returnData null, and null is returned.
            switch (DateType)
            {
                case DateTypeEnum.StartDate:
                    returnData = new List<string[]> { new string[] { DateTime.Now.AddMonths(-44).ToString("dd-MMM-yyyy") } };
                    break;
                case DateTypeEnum.EndDate:
                    returnData = new List<string[]> { new string[] { DateTime.Now.AddMonths(0).ToString("dd-MMM-yyyy") } };
                    break;
            }
        }

        if (returnData == null && DefaultSubtractDays.HasValue)
        {
            // For example, DefaultSubtractDays 7 gives the local date seven days before now. MMM
            // takes its month abbreviation from the current culture.
            returnData = new List<string[]> { new string[] { DateTime.Now.AddDays(-DefaultSubtractDays.Value).ToString("dd-MMM-yyyy") } };
        }

        return Task.FromResult(returnData);
    }
}
