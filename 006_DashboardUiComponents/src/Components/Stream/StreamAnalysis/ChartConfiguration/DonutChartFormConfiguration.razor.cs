/*
 * Code-behind for a donut chart settings form: it writes Y-axis choices into the enclosing chart
 * component's analysis settings and supplies localized text and enum option lists.
 */
using Dashboard.Dto.Enums;
using Dashboard.UiComponents.Helpers;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.Extensions.Localization;

namespace Dashboard.UiComponents.Components.Stream.StreamAnalysis.ChartConfiguration;

public partial class DonutChartFormConfiguration
{
    /// <summary>
    /// Set by an ancestor component; Y_AxisChanged uses it without a null check, so this form must
    /// be nested inside one.
    /// </summary>
    [CascadingParameter]
    private StreamAnalysisChartComponent Parent { get; set; }


    private void Y_AxisChanged(Guid? args)
    {
        Parent.analysisComponent.YAxisId = args;
        // Any Y-axis change, including a null one, resets the measure calculation to its zero
        // value.
        Parent.analysisComponent.MeasureCalculation = 0;
    }


    [Inject]
    private IStringLocalizer<Dto.Localization.DashboardResource> Loc { get; set; }
    /// <summary>
    /// Each entry pairs an enum value with its display text from EnumHelper.
    /// </summary>
    private List<(DateGroupingEnumDto enumItem, string text)> dateGrouping = EnumHelper.GetEnumList<DateGroupingEnumDto>();
    private List<(TopOptionModeEnumDto enumItem, string text)> TopOptionModes = EnumHelper.GetEnumList<TopOptionModeEnumDto>();
}
