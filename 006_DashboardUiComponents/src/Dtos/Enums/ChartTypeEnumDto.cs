/*
 * Lists the chart kinds a dashboard can draw, each with a fixed integer value and a Display
 * attribute whose Name is a key into DashboardResource, so the label users see is localized.
 */
using System.ComponentModel.DataAnnotations;
using Dashboard.UiComponents.Localization;

namespace Dashboard.UiComponents.Dtos.Enums
{
    public enum ChartTypeEnumDto
    {
        [Display(Name = nameof(DashboardResource.PieChart), ResourceType = typeof(DashboardResource))]
        PieChart = 1,

        [Display(Name = nameof(DashboardResource.ColumnChart), ResourceType = typeof(DashboardResource))]
        ColumnChart = 2,

        [Display(Name = nameof(DashboardResource.StackedChart), ResourceType = typeof(DashboardResource))]
        StackedChart = 3,

        [Display(Name = nameof(DashboardResource.ColumnWithLineChart), ResourceType = typeof(DashboardResource))]
        ColumnWithLineChart = 4,

        /// <summary>
        /// Values jump from 4 to 7, and 5 and 6 have no member, so casting either number to this
        /// enum gives a value with no name.
        /// </summary>
        [Display(Name = nameof(DashboardResource.LineChart), ResourceType = typeof(DashboardResource))]
        LineChart = 7,

        /// <summary>
        /// The label for this member comes from the SankeyChart resource entry.
        /// </summary>
        [Display(Name = nameof(DashboardResource.SankeyChart), ResourceType = typeof(DashboardResource))]
        SankeyDiagram = 8,
        
        [Display(Name = nameof(DashboardResource.DonutChart), ResourceType = typeof(DashboardResource))]
        DonutChart = 9,

        [Display(Name = nameof(DashboardResource.SplitPackedBubbleChart), ResourceType = typeof(DashboardResource))]
        SplitPackedBubbleChart = 10,

        [Display(Name = nameof(DashboardResource.HeatMapChart), ResourceType = typeof(DashboardResource))]
        HeatMapChart = 11,
    }
}
