/*
 * Fills [value] in the configured QueryCondition with the trimmed input through
 * parameters.Replace. Null or empty input gives no condition.
 */
using Dashboard.Domain.Interfaces.Resolvers;
using Dashboard.Domain.Models.Enums;
using Dashboard.Domain.Models.Filters;
using Dashboard.Dto.Filters;
using System.Collections.Generic;

namespace Dashboard.Domain.Resolvers.FilterTypeQueryResolvers;
public class OtherFilterTypeQueryResolver : IFilterTypeQueryResolver
{
    public string Resolve(FilterDetailsDataDto filter, string values, string keys, DataSourceEnum dataSource, QueryParameters parameters)
    {
        if (values == null)
        {
            values = "";
        }
        // Whitespace-only input is not empty here, so it reaches Replace as an empty string after
        // trimming.
        return string.IsNullOrEmpty(values) ? "" : parameters.Replace(filter.FilterQuery.QueryCondition, "[value]", values.Trim());
    }

    public string ResolveHaving(FilterDetailsDataDto filter, List<FilterValueDto> filtersValues)
    {
        return "";
    }
}
