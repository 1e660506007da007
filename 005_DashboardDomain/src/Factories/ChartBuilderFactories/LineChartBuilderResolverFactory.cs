/*
 * Supplies line chart builders once AppliesTo has matched ChartTypeEnum.LineChart. Only the query
 * builder depends on the injected query runner strategy; the configuration builder is created
 * without arguments.
 */
using Dashboard.Domain.Interfaces.Factories;
using Dashboard.Domain.Interfaces.Resolvers;
using Dashboard.Domain.Interfaces.Strategies;
using Dashboard.Domain.Models.Enums;
using Dashboard.Domain.Resolvers.ChartBuilderResolvers.LineChart;

namespace Dashboard.Domain.Factories.ChartBuilderFactories;

public class LineChartBuilderResolverFactory : IChartBuilderFactory
{
    private readonly IQueryRunnerStrategy _queryResolverStrategy;
 
    public LineChartBuilderResolverFactory(IQueryRunnerStrategy queryResolverStrategy)
    {
        _queryResolverStrategy = queryResolverStrategy;
    }
    
    public bool AppliesTo(ChartTypeEnum type) => ChartTypeEnum.LineChart == type;
    
    public IChartConfigurationBuilder CreateConfigurationBuilder()
    {
        return new LineChartConfigurationBuilderResolver();
    }

    public IChartQueryBuilder CreateQueryBuilder()
    {
        // A new query builder is returned on each call, and each one reuses the same stored
        // strategy.
        return new LineChartQueryBuilderResolver(_queryResolverStrategy);
    }
}
