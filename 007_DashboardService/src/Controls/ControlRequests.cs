/*
 * Serves a control's filters and its component layout. The single-filter and multi-filter queries
 * share ToGetFilterDto, which fills a filter's values from its control-specific query or from the
 * filter's own data. The third query returns the control with its components, taken through
 * DashboardComponent links for a dashboard, plus the headers of its filters in FilterOrder.
 */
using Dashboard.Domain.Interfaces;
using Dashboard.Domain.Interfaces.Repositeries;
using Dashboard.Domain.Interfaces.Strategies;
using Dashboard.Domain.Models.Controls;
using Dashboard.Domain.Models.Dashboards;
using Dashboard.Domain.Models.Enums;
using Dashboard.Dto.Controls;
using Dashboard.Dto.DataRequest;
using Dashboard.Dto.Filters;
using Dashboard.Service.Controls.Queries.GetFilter;
using FluentValidation;
using MediatR;
using Newtonsoft.Json.Linq;

namespace Dashboard.Service.Controls.Queries.GetFilter
{
    /// <summary>
    /// OracleControlID arrives as text and is parsed to an int for the filter query; anything
    /// non-numeric becomes 0.
    /// </summary>
    public record GetFilterQuery(Guid ControlID, Guid FilterID, string OracleControlID, string UnitValue) : IRequest<GetFilterDto>;

    public class GetFilterQueryHandler(IControlRepository controls, IFilterRepository filters, IDataResolverStrategy dataResolverStrategy,
        IDynamicStreamRepository streams, IQueryRunnerStrategy queryRunnerStrategy) : IRequestHandler<GetFilterQuery, GetFilterDto>
    {
        public async Task<GetFilterDto> Handle(GetFilterQuery request, CancellationToken cancellationToken)
        {
            var control = await controls.GetById(request.ControlID);
            var controlFilter = await control.GetFilterById(request.FilterID, filters);
            return await ToGetFilterDto(controlFilter, request.OracleControlID, request.UnitValue, dataResolverStrategy, streams, queryRunnerStrategy);
        }

        /// <summary>
        /// Values are [key, value] rows: from the control filter's query when it has one, else from the filter itself.
        /// </summary>
        public static async Task<GetFilterDto> ToGetFilterDto(ControlFilter controlFilter, string oracleControlId, string unitValue,
            IDataResolverStrategy dataResolverStrategy, IDynamicStreamRepository streams, IQueryRunnerStrategy queryRunnerStrategy)
        {
            var filter = controlFilter.Filter;
            // The query runs with no filter values, so other filters' selections do not narrow
            // these values. A filter with neither a query nor IFilterData gets null Values.
            var values = controlFilter.FilterQuery is not null
                ? await controlFilter.FilterQuery.GetData(new DataComponentRequestDto
                {
                    FilterValues = new(), OracleControlId = int.TryParse(oracleControlId, out var id) ? id : 0, UnitValue = unitValue
                }, dataResolverStrategy)
                : filter is IFilterData data ? await data.GetData(streams, queryRunnerStrategy) : null;
            // Configuration is returned as parsed JSON rather than text. A default of "a,b"
            // becomes ["a", "b"], and a null default stays null.
            return new GetFilterDto
            {
                ID = filter.Id, Type = (int)filter.FilterType, Values = values, Title = filter.Title, TitleAr = filter.TitleAr, IsMandatory = controlFilter.IsMandatory,
                Configuration = string.IsNullOrEmpty(filter.Configuration) ? null : JToken.Parse(filter.Configuration),
                DefalutValues = controlFilter.DefaultValue?.Split(',').ToList(), ClearDefaultValue = controlFilter.ClearDefaultValueQuery
            };
        }
    }
}

namespace Dashboard.Service.Controls.Queries.GetControlFiltersData
{
    /// <summary>
    /// Takes no Oracle control id, so each filter query below runs with 0.
    /// </summary>
    public record GetControlFiltersDataQuery(Guid ControlID, List<Guid> FilterIDs, string UnitValue) : IRequest<List<GetFilterDto>>;

    public class GetControlFiltersDataQueryHandler(IControlRepository controls, IFilterRepository filters, IDataResolverStrategy dataResolverStrategy,
        IDynamicStreamRepository streams, IQueryRunnerStrategy queryRunnerStrategy) : IRequestHandler<GetControlFiltersDataQuery, List<GetFilterDto>>
    {
        public async Task<List<GetFilterDto>> Handle(GetControlFiltersDataQuery request, CancellationToken cancellationToken)
        {
            var control = await controls.GetById(request.ControlID);
            var result = new List<GetFilterDto>();
            // Filters are built one after another in FilterOrder, so the result keeps that order.
            foreach (var controlFilter in (await control.GetFiltersById(request.FilterIDs, filters)).OrderBy(x => x.FilterOrder))
                result.Add(await GetFilterQueryHandler.ToGetFilterDto(controlFilter, "", request.UnitValue, dataResolverStrategy, streams, queryRunnerStrategy));
            return result;
        }
    }
}

namespace Dashboard.Service.Controls.Queries.GetControlData
{
    public record GetControlComponentsFiltersQuery(Guid Id) : IRequest<GetControlComponentsFiltersDto>;

    public class GetControlComponentsFiltersQueryHandler(IControlRepository controls, IFilterRepository filters, IRepository<DashboardComponent> dashboardComponents)
        : IRequestHandler<GetControlComponentsFiltersQuery, GetControlComponentsFiltersDto>
    {
        public async Task<GetControlComponentsFiltersDto> Handle(GetControlComponentsFiltersQuery request, CancellationToken cancellationToken)
        {
            // An unknown id raises a validation error rather than returning an empty result.
            var control = await controls.GetById(request.Id, true) ?? throw new ValidationException("Control not found");
            ControlWithComponentsDto result;
            // The control is mapped with no components first, so its header fields and modes come
            // from the shared mapper; the component list is then replaced.
            if (control.ControlType == ControlTypeEnum.Dashboard)
            {
                // A dashboard's components come through DashboardComponent, in its order and width, with its switch configuration.
                result = await ControlMapping.ToControlWithComponentsDto(control, []);
                // Loads each link with its Component. Inactive or deleted components are dropped,
                // and the link's Order, width and switch configuration shape the result.
                result.ComponentList = (await dashboardComponents.FindByAsNoTracking(x => x.DashboardId == control.Id, nameof(DashboardComponent.Component)))
                    .Where(x => x.Component.IsActive && !x.Component.IsDeleted).OrderBy(x => x.Order).Select(ControlMapping.ToComponentDataDto).ToList();
            }
            else
                result = await ControlMapping.ToControlWithComponentsDto(control, (await control.GetComponents(filters)).Where(x => !x.IsDeleted));
            // Only filter headers are returned here, without values; a null IsMandatory becomes
            // false.
            var componentFilters = (await control.GetControlFilters(filters)).OrderBy(x => x.FilterOrder).Select(x => new GetComponentFilterDto
            {
                Id = x.FilterId, Order = x.FilterOrder, Type = (FilterTypeEnumDto)(int)x.Filter.FilterType, Title = x.Filter.Title, TitleAr = x.Filter.TitleAr,
                IsManditory = x.IsMandatory ?? false
            }).ToList();
            return new GetControlComponentsFiltersDto { ControlComponents = result, ComponentFilters = componentFilters };
        }
    }
}
