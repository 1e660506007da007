using Dashboard.Domain.Interfaces.Resolvers;
using Dashboard.Domain.Models.Enums;
using Dashboard.Domain.Models.Filters;
using Dashboard.Dto.Filters;
using System.Collections.Generic;
using System.Linq;

namespace Dashboard.Domain.Resolvers.FilterTypeQueryResolvers;
public class NewMultiFilterTypeQueryResolver : IFilterTypeQueryResolver
{
    public string Resolve(FilterDetailsDataDto filter, string values, string keys, DataSourceEnum dataSource)
    {
        var where = "";

        if (string.IsNullOrWhiteSpace(values))
        {
            return where;
        }
        var valuesWithSingleQuot = values;
        if (((MultiSelectFilter)filter.Filter).ValueTargetColumnType == FilterColumnTypeEnum.Text)
        {
            valuesWithSingleQuot = string.Join(",", values.Split(',').Select(x => "'" + x.Replace("'", "''") + "'"));
        }

        var idsWithSingleQuot = keys;
        if (((MultiSelectFilter)filter.Filter).IdTargetColumnType == FilterColumnTypeEnum.Text)
        {
            idsWithSingleQuot = string.Join(",", keys.Split(',').Select(x => "'" + x.Replace("'", "''") + "'"));
        }

        where =  $"({((MultiSelectFilter)filter.Filter).TargetColumnId} IN ({idsWithSingleQuot}) Or {((MultiSelectFilter)filter.Filter).TargetColumnValue} IN ({valuesWithSingleQuot}))";

        return where;
    }

    public string ResolveHaving(FilterDetailsDataDto filter, List<FilterValueDto> filtersValues)
    {
        return "";
    }
}
