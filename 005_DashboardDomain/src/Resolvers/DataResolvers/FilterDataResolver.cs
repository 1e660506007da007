/*
 * Runs a filter component's template query to get the rows that populate that filter, without
 * applying any where clause or filter parameters. Only [oraclecontrolid] is filled in before the
 * data-source runner executes the query, and the rows come back as a list of object arrays.
 * Validation is not supported here.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Dashboard.Domain.Interfaces;
using Dashboard.Domain.Interfaces.Resolvers;
using Dashboard.Domain.Interfaces.Strategies;
using Dashboard.Dto.Filters;

namespace Dashboard.Domain.Resolvers.DataResolvers;

public class FilterDataResolver : IDataResolver
{
    private readonly IQueryRunnerStrategy _queryResolverStrategy;

    public FilterDataResolver(IQueryRunnerStrategy strategy)
    {
        _queryResolverStrategy = strategy;
    }
    public async Task<object> Resolve(GetDataResolverDto getDataResolverDto)
    {
        // Components that don't depend on a query return an empty List<int> and no query is run.
        if (!getDataResolverDto.Item.IsQueryDependent)
        {
            return new List<int>();
        }

        var query = getDataResolverDto.Item.GetQuery();
        if (getDataResolverDto.OracleControlId != null)
        {
            query = query.Replace("[oraclecontrolid]", getDataResolverDto.OracleControlId.Value.ToString());
        }

        var queryAdapterResult = await _queryResolverStrategy.Create(getDataResolverDto.Item.DataSourceEnum)
            .Run(getDataResolverDto.Item, getDataResolverDto.Filters, query, getDataResolverDto.UnitValue);

        // The cast requires the runner's Data to be a List<object[]>; any other type throws
        // InvalidCastException.
        return (List<object[]>)queryAdapterResult.Data;
    }

    /// <summary>
    /// Always throws NotSupportedException, so query validation must not be routed to this
    /// resolver.
    /// </summary>
    public Task<bool> ValidateQuery(IDataComponent item, List<FilterValueDto> filters, bool isArchiving, int? oracleControlId, string unitValue, string sortedColumn, string sortedDir, int? pageNumber, int? pageSize)
    {
        throw new NotSupportedException();
    }
}
