/*
 * Turns a component's filter definitions and the user's chosen values into SQL pieces: a WHERE
 * text, SELECT entries, a HAVING text and bound parameters. Resolve picks the definitions in
 * order: component filters, else control filters, else a lookup by the value ids. It also adds ad
 * hoc text filters built from the values. Any advanced filter SQL is placed first. Each filter
 * then goes to type-specific value and query resolvers chosen through the two strategies. All
 * fragments go into one shared where, having, select list and parameters object.
 */
using Dashboard.Domain.Interfaces.Repositeries;
using Dashboard.Domain.Interfaces.Resolvers;
using Dashboard.Domain.Interfaces.Strategies;
using Dashboard.Domain.Models.Components;
using Dashboard.Domain.Models.Enums;
using Dashboard.Domain.Models.Filters;
using Dashboard.Dto.Filters;
using Dashboard.Dto.Filters.AdvancedFilters;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Dashboard.Domain.Resolvers;

public class FilterResolver : IFilterResolver
{
    private readonly IFilterTypeValueResolverStrategy _filterTypeValueResolverStrategy;
    private readonly IFilterTypeQueryResolverStrategy _filterTypeQueryResolverStrategy;
    private readonly IControlRepository _controlRepository;
    private readonly IFilterRepository _filterRepository;

    public FilterResolver(
        IFilterTypeValueResolverStrategy valueResolverFactory,
        IFilterTypeQueryResolverStrategy filterTypeQueryResolverStrategy,
        IControlRepository controlRepository,
        IFilterRepository filterRepository)
    {
        _filterTypeValueResolverStrategy = valueResolverFactory;
        _filterTypeQueryResolverStrategy = filterTypeQueryResolverStrategy;
        _controlRepository = controlRepository;
        _filterRepository = filterRepository;
    }

    /// <summary>
    /// Returns " 1=1 " when no condition was added, so callers can always append the where text.
    /// Having comes back as null when empty.
    /// </summary>
    public async Task<(string Where, List<string> Select, string Having, QueryParameters Parameters)> Resolve(Component component, List<FilterValueDto> filtersValues, DataSourceEnum dataSource, AdvancedFilterDto? advancedFilter = null)
    {
        // A null value list is treated as empty, so no configured filter gets selected.
        filtersValues ??= new List<FilterValueDto>();
        var filtersList = await GetAllFilters(component);
        // Keeps only definitions whose filter Id has a supplied value; definitions without a value
        // are dropped.
        var selectedFiltersDetails = filtersList?.Where(filterDetails => filtersValues != null && filtersValues.Count > 0 && filtersValues.Any(x => x.Id == filterDetails?.Filter?.Id)).ToList() ?? new List<FilterDetailsDataDto>();


        // Generate on the run filters
        selectedFiltersDetails?.AddRange(GenerateOnTheRunFilters(filtersValues));

        // Null means neither the component nor its control has filters. Definitions are then
        // fetched by the supplied value ids, skipping ids already selected, on-the-run ones
        // included.
        if (filtersList is null)
        {
            selectedFiltersDetails?.AddRange(await GenerateDynamicStreamFilters(filtersValues.Where(x => !selectedFiltersDetails.Any(y=>y.Filter.Id == x.Id))));
        }

        string where = "", having = "";
        var select = new List<string>();
        var parameters = new QueryParameters(dataSource);
        // Advanced SQL lands first because where is still empty here. This step needs
        // StaticData.QueryRunnerStrategy to be assigned.
        if (advancedFilter is not null)
        {
            var dataRunner = StaticData.QueryRunnerStrategy.Create(dataSource);
            // Unwraps TO_CHAR(x) to x, e.g. TO_CHAR(col) = 'a' becomes col = 'a'. Then IS EMPTY
            // and IS NOT EMPTY, in any case, become the data source's own empty-string test.
            var replacedSql = System.Text.RegularExpressions.Regex.Replace(advancedFilter.Sql, @"TO_CHAR\(([^)]+)\)", match =>
            {
                return match.Groups[1].Value;
            })
                        .Replace("IS EMPTY", dataRunner.StringEmptyValue(true), StringComparison.OrdinalIgnoreCase)
                         .Replace("IS NOT EMPTY", dataRunner.StringEmptyValue(false), StringComparison.OrdinalIgnoreCase);
            where += where == "" ? replacedSql : " AND " + replacedSql + " ";
        }

        // Each filter appends its fragment joined with AND. The boolean only marks filters that
        // added nothing.
        foreach (var filterDto in selectedFiltersDetails ?? Enumerable.Empty<FilterDetailsDataDto>())
        {
            if (GenerateInitialWhereStatement(component, filtersValues, dataSource, filterDto, select, parameters, out var keysAndValues, ref where, ref having))
                continue;
        }


        where = string.IsNullOrWhiteSpace(where) ? " 1=1 " : where;
        having = string.IsNullOrWhiteSpace(having) ? null : having;
        return (where, select, having, parameters);

    }

    /// <summary>
    /// Returns true when the filter adds nothing to where. That happens when no value was supplied,
    /// when a configured query has a blank condition, or when the fragment is blank. Resolvers are
    /// chosen by FilterType, and an unregistered type throws InvalidOperationException from the
    /// strategy.
    /// </summary>
    private bool GenerateInitialWhereStatement(Component component, List<FilterValueDto> filtersValues, DataSourceEnum dataSource, FilterDetailsDataDto filterDto, List<string> select, QueryParameters parameters, out (string Values, string Keys) keysAndValues, ref string where, ref string having)
    {
        var filtersDetail = filterDto;
        var filterValueDto = filtersValues.FirstOrDefault(f => f.Id == filtersDetail.Filter.Id);
        if (filterValueDto is null)
        {
            keysAndValues = (null, null);
            return true;
        }
        // Definitions with no FilterQuery, such as on-the-run and looked-up ones, pass this check.
        if (filtersDetail.FilterQuery is not null && string.IsNullOrWhiteSpace(filtersDetail.FilterQuery.QueryCondition))
        {
            keysAndValues = (null, null);
            return true;
        }
        var valueResolver = _filterTypeValueResolverStrategy.Create(filtersDetail.Filter.FilterType);
        var queryResolver = _filterTypeQueryResolverStrategy.Create(filtersDetail.Filter.FilterType);
        keysAndValues = valueResolver.Resolve(filterValueDto);
        var whereString = queryResolver.Resolve(filtersDetail, keysAndValues.Keys, keysAndValues.Values, dataSource, parameters);

        having += queryResolver.ResolveHaving(filtersDetail, filtersValues);
         // A blank fragment leaves where untouched, but the having text above is already kept. The
         // first fragment is added bare; later ones as " AND fragment ".
         if (string.IsNullOrEmpty(whereString.Trim())) return true;
        where += where == "" ? whereString : " AND " + whereString + " ";
        // When the query defines a select keyword, adds an entry of the form keyword;boundKeys for
        // the caller.
        if (!string.IsNullOrWhiteSpace(filtersDetail.FilterQuery?.SelectKeyword))
        {
            select.Add($" {filtersDetail.FilterQuery.SelectKeyword};{parameters.BindList(keysAndValues.Keys)} ");
        }

        where = CheckAlarmListAndWaveList(component, keysAndValues, filtersDetail, filterValueDto, where, parameters);
        return false;
    }

    /// <summary>
    /// Adds a second condition for Select filters whose value resolver gave no keys but whose first
    /// chosen pair has a value. The [value] and [key] placeholders in QueryCondition are filled via
    /// parameters.Replace, e.g. pair (7, Pump) puts 7 in [key] and Pump in [value].
    /// </summary>
    private string CheckAlarmListAndWaveList(Component component, (string Values, string Keys) keysAndValues, FilterDetailsDataDto filtersDetail, FilterValueDto filterValueDto, string where, QueryParameters parameters)
    {
        if (string.IsNullOrWhiteSpace(keysAndValues.Keys) &&
                        filtersDetail.Filter.FilterType is FilterTypeEnum.Select &&
                        !string.IsNullOrWhiteSpace(filterValueDto?.SelectKeyValue?.FirstOrDefault().Value))
        {
            var replacedCondition = parameters.Replace(parameters.Replace(filtersDetail.FilterQuery.QueryCondition,
                "[value]", filterValueDto.SelectKeyValue[0].Value), "[key]", filterValueDto.SelectKeyValue[0].Key);
            where += where == "" ? replacedCondition : " AND " + replacedCondition + " ";
        }

        return where;
    }

    /// <summary>
    /// Component-level filters take precedence over control-level ones, though both are loaded.
    /// Null, rather than an empty list, signals that neither exists, and Resolve relies on that.
    /// </summary>
    private async Task<IEnumerable<FilterDetailsDataDto>?> GetAllFilters(Component component)
    {
        var control = await _controlRepository.GetById(component.ControlId, false);
        var componentFilters = await control.GetComponentFilters(component.Id, _filterRepository);
        var componentFiltersList = componentFilters ?? new List<ComponentFilter>();
        var controlFilters = await control.GetControlFilters(_filterRepository);
        var controlFilterList = controlFilters ?? new List<Models.Controls.ControlFilter>();
        if (componentFiltersList.Any())
        {
            return componentFiltersList.Select(componentFilter => new FilterDetailsDataDto(componentFilter.FilterQuery, componentFilter.Filter));
        }

        if (controlFilterList.Any())
        {
            return controlFilterList.Select(controlFilter => new FilterDetailsDataDto(controlFilter.FilterQuery, controlFilter.Filter));
        }

        return null;
    }

    /// <summary>
    /// Builds definitions for values flagged IsOnTheRunFilter, using the column name and type
    /// carried in each value, with no FilterQuery. Only NewText is handled; any other type throws
    /// NotImplementedException and aborts Resolve.
    /// </summary>
    private List<FilterDetailsDataDto> GenerateOnTheRunFilters(List<FilterValueDto> FilterValues)
    {
        var onTheRunFiltersParams = FilterValues.Where(x => x.IsOnTheRunFilter).ToList();
        if (onTheRunFiltersParams.Count == 0)
            return new List<FilterDetailsDataDto>();
        var onTheRunFilters = new List<FilterDetailsDataDto>();
        onTheRunFiltersParams.ForEach(x =>
        {
            var details = new FilterDetailsDataDto(null, null);
            if (x.Type == FilterTypeEnumDto.NewText)
            {
                details.Filter = new TextFilter
                {
                    Id = x.Id,
                    ColumnType = (FilterColumnTypeEnum)x.OnTheRunColumnType,
                    ColumnName = x.OnTheRunColumnName,
                    FilterType = FilterTypeEnum.NewText
                };
            }
            else
            {
                throw new NotImplementedException("On the run filter type is not handled");
            }

            onTheRunFilters.Add(details);
        });
        return onTheRunFilters;
    }


    /// <summary>
    /// Fetches definitions for the given ids and wraps each one with a null FilterQuery. An empty
    /// result gives an empty list.
    /// </summary>
    private async Task<List<FilterDetailsDataDto>> GenerateDynamicStreamFilters(IEnumerable<FilterValueDto> FilterValues)
    {
        var filters = await _filterRepository.GetFilterByIds(FilterValues.Select(x => x.Id).ToList(), false);
        if (filters.Count == 0)
            return new List<FilterDetailsDataDto>();
        return filters.Select(x => new FilterDetailsDataDto(null, x)).ToList();
    }
}
