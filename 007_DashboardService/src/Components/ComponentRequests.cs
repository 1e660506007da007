/*
 * Answers a chart's data request. It finds the control that owns the requested component, loads
 * the component and runs its data query through the data resolver strategy. It returns that data
 * with the chart configuration as raw JSON, as an untyped object and as a typed DTO.
 */
using Dashboard.Domain.Interfaces;
using Dashboard.Domain.Interfaces.Repositeries;
using Dashboard.Domain.Interfaces.Strategies;
using Dashboard.Domain.Models.Components;
using Dashboard.Domain.Models.Dashboards;
using Dashboard.Dto.Charts;
using Dashboard.Dto.DataRequest;
using Dashboard.Dto.Localization;
using Dashboard.Service.Controls;
using FluentValidation;
using MediatR;
using Newtonsoft.Json;

namespace Dashboard.Service.Components.Queries
{
    public record GetChartDataQuery(DataComponentRequestDto Model) : IRequest<ComponentDataDto>;

    public class GetChartDataQueryHandler(IControlRepository controls, IRepository<Component> components, IRepository<DashboardComponent> dashboardComponents,
        IDataResolverStrategy dataResolverStrategy) : IRequestHandler<GetChartDataQuery, ComponentDataDto>
    {
        public async Task<ComponentDataDto> Handle(GetChartDataQuery request, CancellationToken cancellationToken)
        {
            var model = request.Model;
            // A dashboard shows components of other controls: the component is looked up under its own control.
            var controlId = await dashboardComponents.FirstOrDefaultAsNoTracking(x => x.DashboardId == model.controlId && x.ComponentId == model.ComponentId) is null
                ? model.controlId : (await components.FirstOrDefaultAsNoTracking(x => x.Id == model.ComponentId)).ControlId;
            // A missing control and a missing component both raise the same AnalysisRequired
            // validation error.
            var component = await (await controls.GetById(controlId) ?? throw new ValidationException(nameof(DashboardResource.AnalysisRequired))).GetComponentById(model.ComponentId, controls)
                ?? throw new ValidationException(nameof(DashboardResource.AnalysisRequired));
            // An analysis component is loaded again through the repository's analysis-specific
            // lookup under the same control id, and that result replaces the instance found above.
            if (component is AnalysisComponent)
                component = await controls.GetAnalysisComponentById(model.ComponentId, controlId);

            var dto = ControlMapping.ToComponentDataDto(component);
            // These casts require every component that reaches here to implement both
            // IDataComponent and IChartConfiguration.
            dto.ComponentQuery = await ((IDataComponent)component).GetData(model, dataResolverStrategy);
            dto.ComponentConfigurationAsJson = ((IChartConfiguration)component).GetChartConfiguration();
            // A null configuration is parsed as an empty string, which Json.NET reads as null, so
            // the typed DTO below falls back to a new instance.
            dto.ComponentConfigurationObject = JsonConvert.DeserializeObject(dto.ComponentConfigurationAsJson ?? "");
            dto.ComponentConfiguration = JsonConvert.DeserializeObject<ComponentDataConfigurationDto>(dto.ComponentConfigurationAsJson ?? "") ?? new();
            return dto;
        }
    }
}
