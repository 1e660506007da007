/*
 * Column chart settings form that writes the Y axis and measure calculation into the cascading
 * parent chart's analysis settings, and supplies enum-based choices for date grouping and top
 * mode.
 */
using Dashboard.Dto.Enums;
using Dashboard.UiComponents.Helpers;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Dashboard.Dto.Localization;

namespace Dashboard.UiComponents.Components.Stream.StreamAnalysis.ChartConfiguration;

public partial class ColumnChartFormConfiguration : ComponentBase
{
    /// <summary>
    /// Must be cascaded by an enclosing chart component, because Y_AxisChanged uses it without a
    /// null check.
    /// </summary>
    [CascadingParameter]
    private StreamAnalysisChartComponent Parent { get; set; } = null!;

    [Inject]
    private IStringLocalizer<DashboardResource> Loc { get; set; } = null!;

    private List<(DateGroupingEnumDto, string)> dateGrouping = EnumHelper.GetEnumList<DateGroupingEnumDto>();
    
    private List<(TopOptionModeEnumDto, string)> TopOptionModes = EnumHelper.GetEnumList<TopOptionModeEnumDto>();

    private void Y_AxisChanged(Guid? args)
    {
        Parent.analysisComponent.YAxisId = args;
        // Reset on every Y axis change, including a null selection, so a calculation chosen for
        // the previous field is not kept.
        Parent.analysisComponent.MeasureCalculation = default;
    }
}
