/*
 * Chart kinds a dashboard component can draw. Each Display Name is a key looked up on
 * DashboardResource, which gives the localized label for that chart.
 */
using Dashboard.Dto.Localization;
using System.ComponentModel.DataAnnotations;

namespace Dashboard.Dto.Enums;

public enum ChartTypeEnumDto
{
    [Display(Name = "PieChart", ResourceType = typeof(DashboardResource))]
    PieChart = 1,
    [Display(Name = "ColumnChart", ResourceType = typeof(DashboardResource))]
    ColumnChart = 2,
    [Display(Name = "StackedChart", ResourceType = typeof(DashboardResource))]
    StackedChart = 3,
    [Display(Name = "ColumnWithLineChart", ResourceType = typeof(DashboardResource))]
    ColumnWithLineChart = 4,
    [Display(Name = "LineChart", ResourceType = typeof(DashboardResource))]
    LineChart = 7,
    [Display(Name = "SankeyChart", ResourceType = typeof(DashboardResource))]
    SankeyDiagram = 8,
    [Display(Name = "DonutChart", ResourceType = typeof(DashboardResource))]
    DonutChart = 9,
    [Display(Name = "SplitPackedBubbleChart", ResourceType = typeof(DashboardResource))]
    SplitPackedBubbleChart = 10,
    [Display(Name = "HeatMapChart", ResourceType = typeof(DashboardResource))]
    HeatMapChart = 11,
}
