/*
 * Code-behind for a line chart settings form that writes its choices into the cascaded parent
 * chart component and supplies date grouping and top-mode option lists.
 */
using Dashboard.Dto.Enums;
using Dashboard.Dto.Localization;
using Dashboard.UiComponents.Helpers;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;

namespace Dashboard.UiComponents.Components.Stream.StreamAnalysis.ChartConfiguration;

public partial class LineChartFormConfiguration
{
    [CascadingParameter]
    private StreamAnalysisChartComponent Parent { get; set; }

    [Inject]
    private IStringLocalizer<DashboardResource> Loc { get; set; }

    /// <summary>
    /// Stores the chosen Y axis id, or null, on the parent and resets MeasureCalculation to 0 on
    /// every change.
    /// </summary>
    private void Y_AxisChanged(Guid? args)
    {
        Parent.analysisComponent.YAxisId = args;
        Parent.analysisComponent.MeasureCalculation = 0;
    }

    /// <summary>
    /// Each list pairs an enum value with a string from EnumHelper, built once per component
    /// instance.
    /// </summary>
    private List<(DateGroupingEnumDto, string)> dateGrouping = EnumHelper.GetEnumList<DateGroupingEnumDto>();
    private List<(TopOptionModeEnumDto, string)> TopOptionModes = EnumHelper.GetEnumList<TopOptionModeEnumDto>();
}
