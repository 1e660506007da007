/*
 * Builds a text or number match for a TextFilter, with every value bound as a parameter.
 * Comma-separated input becomes a parenthesised OR group of one condition per non-empty item.
 */
using System.Collections.Generic;
using Dashboard.Domain.Interfaces.Resolvers;
using Dashboard.Domain.Models.Enums;
using Dashboard.Domain.Models.Filters;
using Dashboard.Dto.Filters;

namespace Dashboard.Domain.Resolvers.FilterTypeQueryResolvers;

public class NewTextFilterTypeQueryResolver : IFilterTypeQueryResolver
{
    public string Resolve(FilterDetailsDataDto filter, string values, string keys, DataSourceEnum dataSource, QueryParameters parameters)
    {
        var where = "";
        if (string.IsNullOrEmpty(values))
        {
            return "";
        }
        // Empty items are skipped, and " OR " is added only when the next item is non-empty. For
        // example, "a,,b" gives "(cond(a) OR cond(b))".
        if (values.Contains(","))
        {
            var listOfValues = values.Split(",");
            where += "(";
            for (var i = 0; i < listOfValues.Length; i++)
            {
                if (!string.IsNullOrEmpty(listOfValues[i].Trim()))
                {
                    where += EvaluateWhere(filter, listOfValues[i], parameters);
                }

                if (i != listOfValues.Length - 1 && !string.IsNullOrEmpty(listOfValues[i + 1].Trim()))
                {
                    where += " OR ";
                }
            }

            // If every item is empty, as with ",", only "(" was written, so no condition is
            // returned.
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
            where = EvaluateWhere(filter, values, parameters);
        }
        return where;
    }

    public string ResolveHaving(FilterDetailsDataDto filter, List<FilterValueDto> filtersValues)
    {
        return "";
    }
    /// <summary>
    /// Text columns use LIKE with the trimmed value wrapped in %, giving a substring match; Number
    /// columns use equality. Any other ColumnType yields an empty string.
    /// </summary>
    private static string EvaluateWhere(FilterDetailsDataDto filter, string values, QueryParameters parameters)
    {
        var where = string.Empty;
        if (((TextFilter)filter.Filter).ColumnType == FilterColumnTypeEnum.Text)
        {
            where =   ((TextFilter)filter.Filter).ColumnName + " LIKE " + parameters.Bind("%" + values.Trim() + "%");
        }
        else if(((TextFilter)filter.Filter).ColumnType == FilterColumnTypeEnum.Number)
        {
            where = ((TextFilter)filter.Filter).ColumnName + " = " + parameters.Bind(values.Trim());
        }

        return where;
    }
}
