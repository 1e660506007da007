/*
 * Maps domain controls and components to the DTOs that the control, dashboard and chart-data
 * requests return. Enums cross by int cast, so each domain enum and its DTO enum must keep the
 * same numeric values. The dashboard overload reuses the plain component mapping and then
 * overrides width and switch settings from the DashboardComponent link.
 */
using Dashboard.Domain.Interfaces;
using Dashboard.Domain.Models.Components;
using Dashboard.Domain.Models.Controls;
using Dashboard.Domain.Models.Dashboards;
using Dashboard.Dto.Controls;
using Dashboard.Dto.DataRequest;
using Dashboard.Dto.Enums;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Dashboard.Service.Controls;

/// <summary>
/// Control and component -> DTO mapping shared by the control, analysis and chart data requests.
/// </summary>
public static class ControlMapping
{
    /// <summary>
    /// Configuration is read from TempConfiguration, not Configuration, and an empty or null value
    /// yields a default DTO. Only active components are listed, in Order; the control request
    /// removes deleted ones before calling this.
    /// </summary>
    public static async Task<ControlWithComponentsDto> ToControlWithComponentsDto(Control control, IEnumerable<Component> components) => new()
    {
        Id = control.Id, Code = control.Code, Name = control.Name, NameAr = control.NameAr, ControlTypeId = (ControlTypeEnumDto)(int)control.ControlType,
        Configuration = JsonConvert.DeserializeObject<ControlConfigurationDto>(control.TempConfiguration ?? "") ?? new(),
        // GetModes parses TempConfiguration when there are no options; a control with neither has no modes.
        Modes = control.Configuration?.Options?.Count > 0 || control.TempConfiguration != null ? await control.GetModes() : null,
        ComponentList = components.Where(x => x.IsActive).OrderBy(x => x.Order).Select(ToComponentDataDto).ToList()
    };

    /// <summary>
    /// Fields a component type lacks stay at defaults. Chart type is 0 when it is not an IChart.
    /// Data source is null and IsQueryDependent false when it is not an IDataComponent. Stream,
    /// Where and axis labels are null when it is not an AnalysisComponent.
    /// </summary>
    public static ComponentDataDto ToComponentDataDto(Component component)
    {
        var analysis = component as AnalysisComponent;
        return new ComponentDataDto
        {
            Id = component.Id, Code = component.Code, Name = component.Name, NameAr = component.NameAr, ControlId = component.ControlId,
            ComponentTypeID = (ComponentTypeEnumDto)(int)component.ComponentType, ChartTypeID = (ChartTypeEnumDto)(int)((component as IChart)?.ChartType ?? 0),
            ComponentWidth = component.Width ?? "", IsActive = component.IsActive, Colors = component.Colors, Title = component.Title, Subtitle = component.SubTitle,
            IsQueryDependent = (component as IDataComponent)?.IsQueryDependent ?? false, SwitchComponents = component.SwitchComponents,
            DataSource = component is IDataComponent data ? (DataSourceEnumDto)(int)data.DataSourceEnum : null,
            DrillDownControls = component.DrillDownControlFilters?.Select(d => new DrillDownControlItem
            {
                Value = d.Value, Controlid = d.Controlid.ToString(),
                Filter = d.DrillDownFilters?.Select(f => new DrillDownControlItemFilter { Id = f.FilterId.ToString(), Index = f.Index, Type = f.Type ?? 0 }).ToList()
            }).ToList(),
            DynamicStreamId = analysis?.DynamicStreamId, Where = analysis?.Where,
            FirstXAxisLabel = analysis?.FirstXAxis?.DisplayNameEn, SecondXAxisLabel = analysis?.SecondXAxis?.DisplayNameEn, YAxisLabel = analysis?.YAxis?.DisplayNameEn
        };
    }

    /// <summary>
    /// A dashboard's component: the dashboard's width when set; its switch configuration, a JSON object, is Switch and an array SwitchComponents.
    /// </summary>
    public static ComponentDataDto ToComponentDataDto(DashboardComponent item)
    {
        var dto = ToComponentDataDto(item.Component);
        // A null dashboard width keeps the component's own width.
        dto.ComponentWidth = item.Width ?? dto.ComponentWidth;
        // Any JSON value is accepted, but one that is neither an array nor an object sets neither
        // Switch nor SwitchComponents. For example, ["a","b"] replaces SwitchComponents with a and
        // b.
        var switchConfiguration = string.IsNullOrEmpty(item.SwitchConfiguration) ? null : JToken.Parse(item.SwitchConfiguration);
        if (switchConfiguration is JArray components) dto.SwitchComponents = components.ToObject<List<string>>();
        else if (switchConfiguration is JObject) dto.Switch = switchConfiguration.ToObject<ControlConfigurationSwitchDto>();
        return dto;
    }
}
