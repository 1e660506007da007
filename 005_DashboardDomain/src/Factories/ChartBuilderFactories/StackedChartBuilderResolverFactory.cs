/*
 * Supplies stacked chart configuration and query builders when AppliesTo matches
 * ChartTypeEnum.StackedChart. Only the query builder is given the query runner strategy that was
 * injected through the constructor.
 */
using Dashboard.Domain.Interfaces.Factories;
using Dashboard.Domain.Interfaces.Resolvers;
using Dashboard.Domain.Interfaces.Strategies;
using Dashboard.Domain.Models.Enums;
using Dashboard.Domain.Resolvers.ChartBuilderResolvers.StackedChart;

namespace Dashboard.Domain.Factories.ChartBuilderFactories;

public class StackedChartBuilderResolverFactory : IChartBuilderFactory
{
    private readonly IQueryRunnerStrategy _queryResolverStrategy;
 
    public StackedChartBuilderResolverFactory(IQueryRunnerStrategy queryResolverStrategy)
    {
        _queryResolverStrategy = queryResolverStrategy;
    }
    

    public bool AppliesTo(ChartTypeEnum type) => ChartTypeEnum.StackedChart == type;
    
    public IChartConfigurationBuilder CreateConfigurationBuilder()
    {
        return new StackedChartConfigurationBuilderResolver();
    }

    public IChartQueryBuilder CreateQueryBuilder()
    {
        // Every call returns a new query builder, and all of them share the same stored strategy.
        return new StackedChartQueryBuilderResolver(_queryResolverStrategy);
    }
}
