/*
 * Supplies split packed bubble chart builders once a caller has selected this factory by
 * ChartTypeEnum.SplitPackedBubbleChart. The query builder receives the injected query runner
 * strategy; the configuration builder takes no arguments.
 */
using Dashboard.Domain.Interfaces.Factories;
using Dashboard.Domain.Interfaces.Resolvers;
using Dashboard.Domain.Interfaces.Strategies;
using Dashboard.Domain.Models.Enums;
using Dashboard.Domain.Resolvers.ChartBuilderResolvers.SplitPackedBubbleChart;

namespace Dashboard.Domain.Factories.ChartBuilderFactories;

public class SplitPackedBubbleChartBuilderResolverFactory : IChartBuilderFactory
{
    private readonly IQueryRunnerStrategy _queryResolverStrategy;
 
    public SplitPackedBubbleChartBuilderResolverFactory(IQueryRunnerStrategy queryResolverStrategy)
    {
        _queryResolverStrategy = queryResolverStrategy;
    }
    
    public bool AppliesTo(ChartTypeEnum type) => ChartTypeEnum.SplitPackedBubbleChart == type;
    
    public IChartConfigurationBuilder CreateConfigurationBuilder()
    {
        return new SplitPackedBubbleChartConfigurationBuilderResolver();
    }

    public IChartQueryBuilder CreateQueryBuilder()
    {
        // Creates a new query builder per call; each one shares this factory's single stored
        // strategy.
        return new SplitPackedBubbleChartQueryBuilderResolver(_queryResolverStrategy);
    }
}
