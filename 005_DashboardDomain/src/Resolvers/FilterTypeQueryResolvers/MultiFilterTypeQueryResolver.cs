/*
 * Turns a multi-select filter's comma-separated values and keys into a where fragment, using
 * either a null test or the configured condition with bound lists.
 */
using System;
using System.Collections.Generic;
using Dashboard.Domain.Interfaces.Resolvers;
using Dashboard.Domain.Models.Enums;
using Dashboard.Domain.Models.Filters;
using Dashboard.Dto.Filters;
using Newtonsoft.Json;

namespace Dashboard.Domain.Resolvers.FilterTypeQueryResolvers;

public class MultiFilterTypeQueryResolver : IFilterTypeQueryResolver
{
    public string Resolve(FilterDetailsDataDto filter, string values, string keys, DataSourceEnum dataSource, QueryParameters parameters)
    {
        var where = "";
        // Null, empty or whitespace-only values give an empty string, meaning no condition.
        if (string.IsNullOrWhiteSpace(values))
        {
            return where;
        }

        // Only the first value decides the form, after doubled single quotes and trailing spaces
        // are removed. For example, "null,x" gives "Col is null" and ignores "x". Any other first
        // value fills [value] and [key] with bound lists of all values and keys.
        var myValue = values.Split(',')[0];
        myValue = myValue.Replace("''", "");
        myValue = myValue.TrimEnd();

        where = myValue switch
        {
            "null" => filter.FilterQuery.FilterColumn +" is null",
            "not null" => filter.FilterQuery.FilterColumn + " is not null",
            _ => filter.FilterQuery.QueryCondition
                .Replace("[value]", parameters.BindList(values))
                .Replace("[key]", parameters.BindList(keys))
        };
        return where;
    }

    public string ResolveHaving(FilterDetailsDataDto filter, List<FilterValueDto> filtersValues)
    {
        return "";
    }
}
