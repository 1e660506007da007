/*
 * Chooses a data resolver for a runtime Type by asking each injected resolver factory whether it
 * applies.
 */
using Dashboard.Domain.Interfaces.Factories;
using Dashboard.Domain.Interfaces.Resolvers;
using Dashboard.Domain.Interfaces.Strategies;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dashboard.Domain.Strategies;

public class DataResolverStrategy : IDataResolverStrategy
{
    private readonly IEnumerable<IDataResolverFactory> _resolverFactories;

    public DataResolverStrategy(IEnumerable<IDataResolverFactory> resolverFactories)
    {
        _resolverFactories = resolverFactories;
    }

    public IDataResolver Create(Type type)
    {
        // The first factory whose AppliesTo accepts the type is used. With none, an
        // InvalidOperationException names the type.
        var factory = _resolverFactories.FirstOrDefault(factory => factory.AppliesTo(type));
        if (factory == null)
        {
            throw new InvalidOperationException($"{type} not registered");
        }
        return factory.Create();
    }
}
