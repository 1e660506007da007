/*
 * Chart kinds with explicit values; 5 and 6 are skipped and there is no zero member.
 */
namespace Dashboard.Domain.Models.Enums
{
    public enum ChartTypeEnum
    {
        PieChart = 1,
        ColumnChart = 2,
        StackedChart = 3,
        ColumnWithLineChart = 4,
        LineChart = 7,
        SankeyDiagram = 8,
        DonutChart = 9,
        SplitPackedBubbleChart = 10,
        HeatMapChart = 11


    }
}
