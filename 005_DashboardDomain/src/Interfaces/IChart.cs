/*
 * Contract for a chart configuration that also exposes a settable ChartTypeEnum.
 */
using Dashboard.Domain.Models.Enums;

namespace Dashboard.Domain.Interfaces;

public interface IChart : IChartConfiguration
{
    ChartTypeEnum ChartType { get; set; }
}
