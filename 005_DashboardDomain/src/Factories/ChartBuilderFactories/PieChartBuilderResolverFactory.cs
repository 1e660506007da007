/*
 * Supplies pie chart builders to a caller that picked this factory through AppliesTo. The stored
 * query runner strategy goes only to the query builder, and both Create methods return a new
 * instance per call.
 */
using Dashboard.Domain.Interfaces.Factories;
using Dashboard.Domain.Interfaces.Resolvers;
using Dashboard.Domain.Interfaces.Strategies;
using Dashboard.Domain.Models.Enums;
using Dashboard.Domain.Resolvers.ChartBuilderResolvers.PieChart;

namespace Dashboard.Domain.Factories.ChartBuilderFactories;

public class PieChartBuilderResolverFactory : IChartBuilderFactory
{
    private readonly IQueryRunnerStrategy _queryResolverStrategy;
 
    public PieChartBuilderResolverFactory(IQueryRunnerStrategy queryResolverStrategy)
    {
        _queryResolverStrategy = queryResolverStrategy;
    }
    
    /// <summary>
    /// True only for ChartTypeEnum.PieChart.
    /// </summary>
    public bool AppliesTo(ChartTypeEnum type) => ChartTypeEnum.PieChart == type;
    
    public IChartConfigurationBuilder CreateConfigurationBuilder()
    {
        return new PieChartConfigurationBuilderResolver();
    }

    public IChartQueryBuilder CreateQueryBuilder()
    {
        return new PieChartQueryBuilderResolver(_queryResolverStrategy);
    }
}
