/*
 * Supplies the Sankey diagram's configuration and query builders once AppliesTo has matched
 * ChartTypeEnum.SankeyDiagram. The query runner strategy injected at construction is the query
 * builder's only dependency here.
 */
using Dashboard.Domain.Interfaces.Factories;
using Dashboard.Domain.Interfaces.Resolvers;
using Dashboard.Domain.Interfaces.Strategies;
using Dashboard.Domain.Models.Enums;
using Dashboard.Domain.Resolvers.ChartBuilderResolvers.SankeyDiagram;

namespace Dashboard.Domain.Factories.ChartBuilderFactories;

public class SankeyDiagramBuilderResolverFactory : IChartBuilderFactory
{
    private readonly IQueryRunnerStrategy _queryResolverStrategy;
 
    public SankeyDiagramBuilderResolverFactory(IQueryRunnerStrategy queryResolverStrategy)
    {
        _queryResolverStrategy = queryResolverStrategy;
    }
    

    public bool AppliesTo(ChartTypeEnum type) => ChartTypeEnum.SankeyDiagram == type;
    
    public IChartConfigurationBuilder CreateConfigurationBuilder()
    {
        return new SankeyDiagramConfigurationBuilderResolver();
    }

    public IChartQueryBuilder CreateQueryBuilder()
    {
        // A fresh query builder on every call; all of them use the one strategy kept in this
        // factory.
        return new SankeyDiagramQueryBuilderResolver(_queryResolverStrategy);
    }
}
