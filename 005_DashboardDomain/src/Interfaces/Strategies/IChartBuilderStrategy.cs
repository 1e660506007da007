/*
 * Factory that, given a ChartTypeEnum, returns both the query builder and the configuration
 * builder for that chart type.
 */
using Dashboard.Domain.Interfaces.Resolvers;
using Dashboard.Domain.Models.Enums;

namespace Dashboard.Domain.Interfaces.Strategies
{
    public interface IChartBuilderStrategy
    {
        public IChartQueryBuilder CreateQueryBuilder(ChartTypeEnum type);
        public IChartConfigurationBuilder CreateConfigurationBuilder(ChartTypeEnum type);
    }
}
