/*
 * Contract for per-chart-type factories: AppliesTo lets a caller choose one by ChartTypeEnum, and
 * the two Create methods then supply its builders.
 */
using Dashboard.Domain.Interfaces.Resolvers;
using Dashboard.Domain.Models.Enums;

namespace Dashboard.Domain.Interfaces.Factories;

public interface IChartBuilderFactory
{
    IChartQueryBuilder CreateQueryBuilder();
    IChartConfigurationBuilder CreateConfigurationBuilder();
    bool AppliesTo(ChartTypeEnum type);
}
