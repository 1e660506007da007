/*
 * Supplies the donut chart's configuration and query builders once a caller has chosen this
 * factory through AppliesTo with ChartTypeEnum.DonutChart. Only the query builder receives the
 * injected query runner strategy; the configuration builder takes no arguments.
 */
using Dashboard.Domain.Interfaces.Factories;
using Dashboard.Domain.Interfaces.Resolvers;
using Dashboard.Domain.Interfaces.Strategies;
using Dashboard.Domain.Models.Enums;
using Dashboard.Domain.Resolvers.ChartBuilderResolvers.DonutChart;

namespace Dashboard.Domain.Factories.ChartBuilderFactories;

public class DonutChartBuilderResolverFactory : IChartBuilderFactory
{
    private readonly IQueryRunnerStrategy _queryResolverStrategy;
 
    public DonutChartBuilderResolverFactory(IQueryRunnerStrategy queryResolverStrategy)
    {
        _queryResolverStrategy = queryResolverStrategy;
    }
    
    public bool AppliesTo(ChartTypeEnum type) => ChartTypeEnum.DonutChart == type;
    
    public IChartConfigurationBuilder CreateConfigurationBuilder()
    {
        return new DonutChartConfigurationBuilderResolver();
    }

    public IChartQueryBuilder CreateQueryBuilder()
    {
        // Each call returns a new builder, and all of them share the single strategy held by this
        // factory.
        return new DonutChartQueryBuilderResolver(_queryResolverStrategy);
    }
}
