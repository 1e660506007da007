/*
 * Matches a multi-select filter on either its id column or its value column, with the keys and
 * values each bound as a parameter list.
 */
using Dashboard.Domain.Interfaces.Resolvers;
using Dashboard.Domain.Models.Enums;
using Dashboard.Domain.Models.Filters;
using Dashboard.Dto.Filters;
using System.Collections.Generic;
using System.Linq;

namespace Dashboard.Domain.Resolvers.FilterTypeQueryResolvers;
public class NewMultiFilterTypeQueryResolver : IFilterTypeQueryResolver
{
    public string Resolve(FilterDetailsDataDto filter, string values, string keys, DataSourceEnum dataSource, QueryParameters parameters)
    {
        var where = "";

        // Blank values give no condition even when keys are present.
        if (string.IsNullOrWhiteSpace(values))
        {
            return where;
        }
        var idParameters = parameters.BindList(keys);
        var valueParameters = parameters.BindList(values);

        where =  $"({((MultiSelectFilter)filter.Filter).TargetColumnId} IN ({idParameters}) Or {((MultiSelectFilter)filter.Filter).TargetColumnValue} IN ({valueParameters}))";

        return where;
    }

    public string ResolveHaving(FilterDetailsDataDto filter, List<FilterValueDto> filtersValues)
    {
        return "";
    }
}
