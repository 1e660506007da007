/*
 * Supplies the heatmap's configuration and query builders for the caller that selected this
 * factory by chart type. The injected query runner strategy is handed only to the query builder.
 */
using Dashboard.Domain.Interfaces.Factories;
using Dashboard.Domain.Interfaces.Resolvers;
using Dashboard.Domain.Interfaces.Strategies;
using Dashboard.Domain.Models.Enums;
using Dashboard.Domain.Resolvers.ChartBuilderResolvers.HeatmapChart;

namespace Dashboard.Domain.Factories.ChartBuilderFactories;

public class HeatmapChartBuilderResolverFactory : IChartBuilderFactory
{
    private readonly IQueryRunnerStrategy _queryResolverStrategy;
 
    public HeatmapChartBuilderResolverFactory(IQueryRunnerStrategy queryResolverStrategy)
    {
        _queryResolverStrategy = queryResolverStrategy;
    }
    
    
    /// <summary>
    /// The enum member is spelled HeatMapChart; every other chart type returns false.
    /// </summary>
    public bool AppliesTo(ChartTypeEnum type) => ChartTypeEnum.HeatMapChart == type;
    
    public IChartConfigurationBuilder CreateConfigurationBuilder()
    {
        return new HeatmapChartConfigurationBuilderResolver();
    }

    public IChartQueryBuilder CreateQueryBuilder()
    {
        // A fresh query builder on every call, all sharing this factory's strategy.
        return new HeatmapChartQueryBuilderResolver(_queryResolverStrategy);
    }
}
