/*
 * Adds nothing to the where clause. For the having clause it finds the submitted value whose Id
 * matches this filter and joins all of that value's SelectKeyValue values with AND.
 */
using Dashboard.Domain.Interfaces.Resolvers;
using Dashboard.Domain.Models.Enums;
using Dashboard.Domain.Models.Filters;
using Dashboard.Dto.Filters;
using System.Collections.Generic;
using System.Linq;

namespace Dashboard.Domain.Resolvers.FilterTypeQueryResolvers;

public class MultiHavingFilterTypeQueryResolver : IFilterTypeQueryResolver
{
    public string Resolve(FilterDetailsDataDto filter, string values, string keys, DataSourceEnum dataSource, QueryParameters parameters)
    {
        return "";
    }

    public string ResolveHaving(FilterDetailsDataDto filter, List<FilterValueDto> filtersValues)
    {
        var where = "";

        var myFilter = filtersValues.FirstOrDefault(f => f.Id == filter.Filter.Id);
        // If no submitted value matches the filter's Id, the having text is empty.
        if (myFilter != null)
        {
            // The values are inserted as raw text, not bound. For example, "SUM(x)>1" and
            // "COUNT(*)<5" give "SUM(x)>1 AND COUNT(*)<5 ", where only later items get the " AND "
            // prefix and a trailing space.
            foreach (var item in myFilter.SelectKeyValue)
            {
                where += (where == "" ? item.Value : $" AND {item.Value} ");
            }
        }
        return where;
    }
}
