/*
 * Maps a filter type to the query resolver that FilterResolver uses to build SQL fragments, by
 * asking each injected factory in turn.
 */
using Dashboard.Domain.Interfaces.Factories;
using Dashboard.Domain.Interfaces.Resolvers;
using Dashboard.Domain.Interfaces.Strategies;
using Dashboard.Domain.Models.Enums;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dashboard.Domain.Strategies;

public class FilterTypeQueryResolverStrategy : IFilterTypeQueryResolverStrategy
{
    private readonly IEnumerable<IFilterTypeQueryResolverFactory> _resolverStrategies;

    public FilterTypeQueryResolverStrategy(IEnumerable<IFilterTypeQueryResolverFactory> resolverStrategies)
    {
        _resolverStrategies = resolverStrategies;
    }

    public IFilterTypeQueryResolver Create(FilterTypeEnum type)
    {
        // The first matching factory wins. A type with no factory throws
        // InvalidOperationException, which surfaces out of FilterResolver.Resolve.
        var factory = _resolverStrategies.FirstOrDefault(factory => factory.AppliesTo(type));
        if (factory == null)
        {
            throw new InvalidOperationException($"{type} not registered");
        }
        return factory.Create();
    }
}
