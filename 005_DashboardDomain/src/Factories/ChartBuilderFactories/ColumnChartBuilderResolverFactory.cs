/*
 * Supplies the two builders a column chart needs once a caller has matched ColumnChart through
 * AppliesTo. The query runner strategy injected here is stored once and handed to every query
 * builder this factory creates.
 */
using Dashboard.Domain.Interfaces.Factories;
using Dashboard.Domain.Interfaces.Resolvers;
using Dashboard.Domain.Interfaces.Strategies;
using Dashboard.Domain.Models.Enums;
using Dashboard.Domain.Resolvers.ChartBuilderResolvers.ColumnChart;

namespace Dashboard.Domain.Factories.ChartBuilderFactories
{
    public class ColumnChartBuilderResolverFactory : IChartBuilderFactory
    {
        private readonly IQueryRunnerStrategy _queryResolverStrategy;

        public ColumnChartBuilderResolverFactory( IQueryRunnerStrategy queryResolverStrategy)
        {
            _queryResolverStrategy = queryResolverStrategy;
        }
        /// <summary>
        /// Matches only ColumnChart.
        /// </summary>
        public bool AppliesTo(ChartTypeEnum type)
        {
            return ChartTypeEnum.ColumnChart == type;
        }

        public IChartConfigurationBuilder CreateConfigurationBuilder()
        {
            // The configuration builder takes no dependencies, so each call simply returns a fresh
            // instance.
            return new ColumnChartConfigurationBuilderResolver();
        }

        public IChartQueryBuilder CreateQueryBuilder()
        {
            return new ColumnChartQueryBuilderResolver(_queryResolverStrategy);
        }
    }
}
