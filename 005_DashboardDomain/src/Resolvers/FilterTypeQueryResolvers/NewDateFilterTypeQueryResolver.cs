/*
 * Builds a single date comparison for a DateFilter. The runner for the data source renders the
 * column's date part and turns the value string into a comparable date expression. DateCondition
 * then picks the comparison operator.
 */
using Dashboard.Domain.Interfaces.Resolvers;
using Dashboard.Domain.Models.Enums;
using Dashboard.Domain.Models.Filters;
using Dashboard.Dto.Filters;
using System.Collections.Generic;

namespace Dashboard.Domain.Resolvers.FilterTypeQueryResolvers;
internal class NewDateFilterTypeQueryResolver : IFilterTypeQueryResolver
{
    public string Resolve(FilterDetailsDataDto filter, string values, string keys, DataSourceEnum dataSource, QueryParameters parameters)
    {
        var where = "";

        // Null or empty values give no condition.
        if (string.IsNullOrEmpty(values))
        {
            return "";
        }
        // Uses the shared StaticData.QueryRunnerStrategy rather than an injected strategy. Casting
        // the filter to DateFilter throws InvalidCastException for any other filter type.
        var resolver = StaticData.QueryRunnerStrategy.Create(dataSource);
        // "[[operator]]" is a temporary slot that the switch below replaces with the operator.
        var columnWithCompnent = resolver.GetColumnDateComponent(((DateFilter)filter.Filter).ColumnName) + " [[operator]] " + resolver.GenerateDateComponentFromStringValue(values);

        // A DateCondition outside the five handled cases leaves where empty, so the filter adds no
        // condition.
        switch (((DateFilter)filter.Filter).DateCondition)
        {
            case DateConditionEnum.GreaterThan:
                where = columnWithCompnent.Replace("[[operator]]", ">");
                break;
            case DateConditionEnum.GreaterThanEqual:
                where = columnWithCompnent.Replace("[[operator]]", ">=");
                break;
            case DateConditionEnum.LessThan:
                where = columnWithCompnent.Replace("[[operator]]", "<");
                break;
            case DateConditionEnum.LessThanEqual:
                where = columnWithCompnent.Replace("[[operator]]", "<=");
                break;
            case DateConditionEnum.Equal:
                where = columnWithCompnent.Replace("[[operator]]", "=");
                break;
        }

        return where;
    }

    public string ResolveHaving(FilterDetailsDataDto filter, List<FilterValueDto> filtersValues)
    {
        return "";
    }
}
