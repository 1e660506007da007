/*
 * A multi-select filter that loads up to 100 distinct id/label pairs from its dynamic stream's
 * table, sorted by label. GetData returns StaticReturnData when it is set. Otherwise it builds the
 * query, and PopulateData either reuses a cached result whose stored SQL matches or runs the query
 * through the runner for the data source type and caches the result. The static service provider
 * must be set before any instance is constructed.
 */
using Dashboard.Domain.Interfaces;
using Dashboard.Domain.Interfaces.Repositeries;
using Dashboard.Domain.Interfaces.Strategies;
using Dashboard.Domain.Models.Enums;
using Microsoft.Extensions.DependencyInjection;
using System.ComponentModel.DataAnnotations.Schema;

namespace Dashboard.Domain.Models.Filters;

public class MultiSelectFilter : Filter, IFilterData
{
    private readonly ICacheService _cacheService;

    public MultiSelectFilter()
    {
        // If StaticData.Provider is null this call throws. If ICacheService is not registered,
        // GetService returns null and the field stays null.
        _cacheService = StaticData.Provider.GetService<ICacheService>();
    }

    public string SourceColumnId { get; set; }

    public string SourceColumnValue { get; set; }

    public string TargetColumnId { get; set; }
    
    public string TargetColumnValue { get; set; }

    public FilterColumnTypeEnum IdTargetColumnType { get; set; }

    public FilterColumnTypeEnum ValueTargetColumnType { get; set; }

    /// <summary>
    /// NotMapped keeps this property out of the database mapping.
    /// </summary>
    [NotMapped]
    public object StaticReturnData { get; set; }

    
    public async Task<object> GetData(IDynamicStreamRepository dynamicStreamRepository, IQueryRunnerStrategy queryRunnerStrategy)
    {
        if (StaticReturnData != null) return StaticReturnData;
        // The loaded navigation property is used first. Otherwise DynamicStreamId must hold a
        // value, because .Value on a null id throws.
        var dynamicStream = DynamicStream ?? await dynamicStreamRepository.GetById(DynamicStreamId.Value);
        if (dynamicStream == null) throw new Exception("Error loading data");
        // The columns are aliased a and b. ORDER BY 2 sorts on the label column, and OFFSET 0 with
        // FETCH NEXT 100 keeps the first 100 rows.
        var query = $"SELECT DISTINCT {SourceColumnId} a, {SourceColumnValue} b FROM ({dynamicStream.TableName}) ORDER BY 2 OFFSET 0 ROWS FETCH NEXT 100 ROWS ONLY";
        // The cast expects the runner's Data to be a List<object[]>; any other type throws
        // InvalidCastException.
        return (List<object[]>)(await PopulateData(queryRunnerStrategy, dynamicStream, query)).Data;
    }

    private async Task<Dto.Database.QueryRunnerDto?> PopulateData(IQueryRunnerStrategy queryRunnerStrategy, DynamicStream dynamicStream, string query)
    {

        // The key holds only table and column names, so a cache hit is also checked against the
        // stored query text before it is reused.
        var cacheKey = $"FilterData_{dynamicStream.TableName}_{SourceColumnId}_{SourceColumnValue}";
        var expiration = TimeSpan.FromHours(StaticData.DashboardSettings.Value.slidingExpirationInHours);

        var cachedData = await _cacheService.GetRelatedCacheAsync<Dto.Database.QueryRunnerDto?>(cacheKey, "TableData", dynamicStream.TableName);
        if (cachedData != null && cachedData.Query == query) return cachedData;

        var queryRunner = queryRunnerStrategy.Create(dynamicStream.DataSource.DataSourceEnum);

        var result = await queryRunner.Run(dynamicStream.DataSource, new List<Dto.Filters.FilterValueDto>(), query, "");
        // The SQL is recorded on the result so that a later cache read can be compared with the
        // current query.
        result.Query = query;

        // The write is not awaited, so the result is returned while caching may still be running.
        // The entry expires after slidingExpirationInHours.
        _cacheService.SetRelatedCacheAsync(cacheKey, result, "TableData", dynamicStream.TableName, expiration);
        return result;
    }
}
