/*
 * Puts each input value into the configured QueryCondition's [value] slot through
 * parameters.Replace. Comma-separated input becomes a parenthesised OR group that skips empty
 * items, in the same way as the text resolver.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dashboard.Domain.Interfaces.Resolvers;
using Dashboard.Domain.Models.Enums;
using Dashboard.Domain.Models.Filters;
using Dashboard.Dto.Filters;

namespace Dashboard.Domain.Resolvers.FilterTypeQueryResolvers;

public class TextFilterTypeQueryResolver : IFilterTypeQueryResolver
{
    public string Resolve(FilterDetailsDataDto filter, string values, string keys, DataSourceEnum dataSource, QueryParameters parameters)
    {
        var where = "";
        if (values == null)
        {
            values = "";
        }
        if (string.IsNullOrEmpty(values))
        {
            return "";
        }
        // For example, "x, y" gives "(cond(x) OR cond(y))" with each item trimmed. An item is
        // followed by " OR " only when the next item is non-empty.
        if (values.Contains(","))
        {
            var listOfValues = values.Split(",");
            where += "(";
            for (var i = 0; i < listOfValues.Length; i++)
            {
                if (!string.IsNullOrEmpty(listOfValues[i].Trim()))
                {
                    where += parameters.Replace(filter.FilterQuery.QueryCondition, "[value]", listOfValues[i].Trim());
                }

                if (i != listOfValues.Length - 1 && !string.IsNullOrEmpty(listOfValues[i + 1].Trim()))
                {
                    where += " OR ";
                }
            }

            // If every item is empty, only "(" was written, so the result is reset to no
            // condition.
            if (where != "(")
            {
                where += ")";
            }
            else
            {
                where = "";
            }
        }
        else
        {
            where = parameters.Replace(filter.FilterQuery.QueryCondition, "[value]", values.Trim());
        }
        return where;
    }

    public string ResolveHaving(FilterDetailsDataDto filter, List<FilterValueDto> filtersValues)
    {
        return "";
    }
}
