/*
 * Builds a chart's SQL text from the component's template query and then either runs it or
 * validates it through a runner chosen by data source. Both Resolve and ValidateQuery first ask
 * the filter resolver for a where clause, a list of "placeholder;replacement" pairs and bound
 * parameters. They then swap bracketed placeholders in the template string in a fixed order.
 * Resolve runs the query with the bound parameters and returns the rows. ValidateQuery also fills
 * the ordering, paging and current-user placeholders and returns the runner's verdict.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Dashboard.Domain.Interfaces;
using Dashboard.Domain.Interfaces.Resolvers;
using Dashboard.Domain.Interfaces.Strategies;
using Dashboard.Domain.Models.Components;
using Dashboard.Domain.Models.Filters;
using Dashboard.Dto.Filters;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Options;
using Dashboard.Shared;

namespace Dashboard.Domain.Resolvers.DataResolvers;

public class ChartDataResolver : IDataResolver
{
    /// <summary>
    /// Produces a runner for a DataSourceEnum; Create is called once per Resolve or ValidateQuery.
    /// </summary>
    private readonly IQueryRunnerStrategy _queryResolverStrategy;
    private readonly IFilterResolver _filterResolver;
    /// <summary>
    /// Supplies the Oraclels text that is put in place of [oraclels].
    /// </summary>
    private readonly IOptions<DashboardSettings> _appSettings;
    /// <summary>
    /// Read only by ValidateQuery to get the user guid; the null-conditional reads allow both the
    /// accessor and its HttpContext to be null.
    /// </summary>
    private readonly IHttpContextAccessor _httpContextAccessor;

    public ChartDataResolver(IQueryRunnerStrategy strategy, IFilterResolver filterResolver, IOptions<DashboardSettings> options, IHttpContextAccessor httpContextAccessor)
    {
        _queryResolverStrategy = strategy;
        _filterResolver = filterResolver;
        _appSettings = options;
        _httpContextAccessor = httpContextAccessor;
    }
    public async Task<object> Resolve(GetDataResolverDto getDataResolverDto)
    {
        // Components that don't depend on a query get an empty List<int> rather than rows, and no
        // filter or runner work is done.
        if (!getDataResolverDto.Item.IsQueryDependent)
        {
            return new List<int>();
        }

        // The third tuple element is discarded; parameters holds the bound values that the where
        // text and pair replacements refer to, and it is handed to Run.
        var (where, params2, _, parameters) = await _filterResolver.Resolve((Component)getDataResolverDto.Item, getDataResolverDto.Filters, getDataResolverDto.Item.DataSourceEnum);

        var query = getDataResolverDto.Item.GetQuery();
        if (getDataResolverDto.IsArchiving)
        {
            query = ApplyArchiving(query);
        }

        // The replacements are sequential string replaces, so text inserted by an earlier step is
        // still searched by later ones; for example, an [oraclels] inside the where text is filled
        // in further down.
        if (getDataResolverDto.OracleControlId != null)
        {
            query = query.Replace("[oraclecontrolid]", getDataResolverDto.OracleControlId.Value.ToString());
        }

        // A null where removes the [where] placeholder, because string.Replace with a null new
        // value deletes matches; ValidateQuery's SetWhere leaves it in place instead.
        query = query.Replace("[where]", where);

        // Each entry is split on ';' into search text and replacement. For example, "[cols];a,b"
        // turns every [cols] into "a,b". An entry without ';' throws IndexOutOfRangeException, and
        // parts after the second are ignored.
        foreach (var item in params2)
        {
            var parameter = item.Split(";");
            query = query.Replace(parameter[0], parameter[1]);
        }

        // When Oraclels is empty, the [oraclels] placeholder stays in the query text.
        if (!string.IsNullOrEmpty(_appSettings.Value.Oraclels))
        {
            query = query.Replace("[oraclels]", _appSettings.Value.Oraclels);
        }

        var queryAdapterResult = await _queryResolverStrategy.Create(getDataResolverDto.Item.DataSourceEnum)
            .Run(getDataResolverDto.Item, getDataResolverDto.Filters, query, getDataResolverDto.UnitValue, parameters: parameters);

        // The cast requires the runner's Data to be a List<object[]>; any other type throws
        // InvalidCastException.
        return (List<object[]>)queryAdapterResult.Data;
    }

    public async Task<bool> ValidateQuery(IDataComponent item, List<FilterValueDto> filters, bool isArchiving, int? oracleControlId, string unitValue, string sortedColumn, string sortedDir, int? pageNumber, int? pageSize)
    {
        if (!item.IsQueryDependent)
        {
            return true;
        }

        var (where, params2, _, _) = await _filterResolver.Resolve((Component)item, filters, item.DataSourceEnum);

        var query = item.GetQuery();
        if (isArchiving)
        {
            query = ApplyArchiving(query);
        }

        if (oracleControlId is not null)
        {
            query = query.Replace("[oraclecontrolid]", oracleControlId.ToString());
        }

        // These helpers apply the same substitutions as Resolve, in the same order, and then add
        // ordering, paging and user placeholders on top.
        SetWhere(where, ref query);
        SetSelect(params2, ref query);
        SetOraclels(ref query);
        SetOrdering(sortedColumn, sortedDir, ref query);
        SetPaging(pageNumber, pageSize, ref query);
        // Both :CurrentUser and :GroupUser receive the same user guid, or Guid.Empty when there is
        // no HTTP context.
        SetCurrentUser(_httpContextAccessor?.HttpContext?.GetUserGuid() ?? Guid.Empty, _httpContextAccessor?.HttpContext?.GetUserGuid() ?? Guid.Empty, ref query);

        return await _queryResolverStrategy.Create(item.DataSourceEnum)
            .Validate(item, filters, query, unitValue);
    }

    /// <summary>
    /// Unlike Resolve, a null where clause leaves the [where] placeholder untouched.
    /// </summary>
    private void SetWhere(string whereStatement, ref string query)
    {
        if (whereStatement == null)
        {
            return;
        }

        query = query.Replace("[where]", whereStatement);
    }

    /// <summary>
    /// A null list skips all replacements; entries follow the same "search;replacement" split as in
    /// Resolve.
    /// </summary>
    private void SetSelect(List<string> selectStatements, ref string query)
    {
        if (selectStatements == null)
        {
            return;
        }

        foreach (var item in selectStatements)
        {
            var parameter = item.Split(";");
            query = query.Replace(parameter[0], parameter[1]);
        }
    }

    private void SetOraclels(ref string query)
    {
        if (!string.IsNullOrEmpty(_appSettings.Value.Oraclels))
        {
            query = query.Replace("[oraclels]", _appSettings.Value.Oraclels);
        }
    }

    /// <summary>
    /// The requested sort is used only when the column contains just word characters, dots,
    /// brackets and double quotes, and the direction is asc or desc (any case, surrounding spaces
    /// ignored). For example, "t.Name" with " DESC " gives " ORDER BY t.Name DESC ". Anything else
    /// falls back to "order by 1".
    /// </summary>
    private void SetOrdering(string sortedcolumn, string sortedDir, ref string query)
    {
        if (!string.IsNullOrEmpty(sortedcolumn) && !string.IsNullOrEmpty(sortedDir)
            && Regex.IsMatch(sortedcolumn, @"^[\w\.\[\]""]+$")
            && (sortedDir.Trim().Equals("asc", StringComparison.OrdinalIgnoreCase) || sortedDir.Trim().Equals("desc", StringComparison.OrdinalIgnoreCase)))
        {
            // A dotted name keeps only its first two segments, so "a.b.c" becomes "a.b".
            sortedcolumn = sortedcolumn.Contains(".") ? sortedcolumn.Split(".")[0] + "." + sortedcolumn.Split(".")[1] : sortedcolumn;
            var actualOrder = $" ORDER BY {sortedcolumn} {sortedDir.Trim()} ";
            query = query.Replace("[orderby]", actualOrder);
        }
        else
        {
            query = query.Replace("[orderby]", "order by 1");
        }
    }

    /// <summary>
    /// Missing values default to page 1 and size 10, and the offset is size times (page minus 1).
    /// For example, page 3 with size 20 gives "OFFSET 40 ROWS FETCH NEXT 20 ROWS ONLY".
    /// </summary>
    private void SetPaging(int? pageNumber, int? pageSize, ref string query)
    {
        pageNumber = pageNumber ?? 1;
        pageSize = pageSize ?? 10;
        if (query.Contains("[pagination]"))
        {
            var offSetValue = pageSize * (pageNumber - 1);
            // A page size of 0 removes the [pagination] placeholder without adding a paging
            // clause.
            var pagination = pageSize == 0 ? "" : $" OFFSET {offSetValue} ROWS FETCH NEXT {pageSize} ROWS ONLY ";
            query = query.Replace("[pagination]", pagination);
        }
        else
        {
            // Without a [pagination] placeholder, the clause is appended to the end of the query
            // whatever the page size.
            var offSetValue = pageSize * (pageNumber - 1);
            query += $" OFFSET {offSetValue} ROWS FETCH NEXT {pageSize} ROWS ONLY ";
        }
    }

    /// <summary>
    /// The guids are written into the text in their default hyphenated form, with no quotes added.
    /// </summary>
    private void SetCurrentUser(Guid userId, Guid groupUsers, ref string query)
    {
        if (query.Contains(":CurrentUser"))
        {
            query = query.Replace(":CurrentUser", userId.ToString());
        }

        if (query.Contains(":GroupUser"))
        {
            query = query.Replace(":GroupUser", groupUsers.ToString());
        }
    }

    private string ApplyArchiving(string query)
    {
        return query;
    }
}
