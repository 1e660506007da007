/*
 * Supplies the query and configuration builders for combined column-and-line charts once a caller
 * has matched ColumnWithLineChart through AppliesTo. The injected query runner strategy is kept
 * for the factory's lifetime and passed to every query builder it creates.
 */
using Dashboard.Domain.Interfaces.Factories;
using Dashboard.Domain.Interfaces.Resolvers;
using Dashboard.Domain.Interfaces.Strategies;
using Dashboard.Domain.Models.Enums;
using Dashboard.Domain.Resolvers.ChartBuilderResolvers.ColumnWithLineChart;

namespace Dashboard.Domain.Factories.ChartBuilderFactories
{
    public class ColumnWithLineChartBuilderResolverFactory : IChartBuilderFactory
    {
        private readonly IQueryRunnerStrategy _queryResolverStrategy;

        public ColumnWithLineChartBuilderResolverFactory(IQueryRunnerStrategy queryResolverStrategy)
        {
            _queryResolverStrategy = queryResolverStrategy;
        }
        public bool AppliesTo(ChartTypeEnum type)
        {
            // Only ColumnWithLineChart matches; a plain ColumnChart is claimed by
            // ColumnChartBuilderResolverFactory instead.
            return ChartTypeEnum.ColumnWithLineChart == type;
        }

        public IChartConfigurationBuilder CreateConfigurationBuilder()
        {
            return new ColumnWithLineChartConfigurationBuilderResolver();
        }

        public IChartQueryBuilder CreateQueryBuilder()
        {
            return new ColumnWithLineChartQueryBuilderResolver(_queryResolverStrategy);
        }
    }
}
