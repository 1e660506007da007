/*
 * Chooses a query runner for a data source type by asking each injected factory whether it applies
 * and building the runner from the first that does.
 */
using Dashboard.Domain.Interfaces.Factories;
using Dashboard.Domain.Interfaces.Resolvers;
using Dashboard.Domain.Interfaces.Strategies;
using Dashboard.Domain.Models.Enums;

namespace Dashboard.Infrastructure;

public class QueryRunnerStrategy : IQueryRunnerStrategy
{
    private readonly IEnumerable<IQueryRunnerFactory> _queryResolverFactories;

    public QueryRunnerStrategy(IEnumerable<IQueryRunnerFactory> queryResolverFactories)
    {
        _queryResolverFactories = queryResolverFactories;
    }

    public IQueryRunner Create(DataSourceEnum type)
    {
        // When several factories apply, enumeration order decides which one wins.
        var factory = _queryResolverFactories.FirstOrDefault(factory => factory.AppliesTo(type));

        if (factory is null)
        {
            throw new InvalidOperationException($"{type} not registered");
        }

        return factory.Create();
    }
}
