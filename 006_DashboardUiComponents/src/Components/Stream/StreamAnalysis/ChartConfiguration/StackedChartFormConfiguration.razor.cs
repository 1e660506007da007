/*
 * Code-behind for a stacked-chart form that supplies date-grouping and top-mode option lists and
 * writes Y-axis choices into the cascaded parent's analysisComponent.
 */
using Dashboard.Dto.Localization;
using Dashboard.UiComponents.Helpers;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Dashboard.Dto.Enums;

namespace Dashboard.UiComponents.Components.Stream.StreamAnalysis.ChartConfiguration;
public partial class StackedChartFormConfiguration : ComponentBase
{
    [CascadingParameter]
    StreamAnalysisChartComponent Parent { get; set; }
    List<(DateGroupingEnumDto Value, string Text)> dateGrouping = EnumHelper.GetEnumList<DateGroupingEnumDto>();
    List<(TopOptionModeEnumDto Value, string Text)> TopOptionModes = EnumHelper.GetEnumList<TopOptionModeEnumDto>();
    private void Y_AxisChanged(Guid? args)
    {
        Parent.analysisComponent.YAxisId = args;
        // Changing the Y axis resets the measure calculation to its default instead of keeping the
        // previous axis's choice.
        Parent.analysisComponent.MeasureCalculation = default;
    }


    [Inject]
    IStringLocalizer<DashboardResource> Loc { get; set; }
}
