/*
 * Maps a filter type to the value resolver that flattens a filter's chosen values into key and
 * value strings.
 */
using Dashboard.Domain.Interfaces.Factories;
using Dashboard.Domain.Interfaces.Resolvers;
using Dashboard.Domain.Interfaces.Strategies;
using Dashboard.Domain.Models.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
namespace Dashboard.Domain.Strategies;
public class FilterTypeValueResolverStrategy : IFilterTypeValueResolverStrategy
{
    private readonly IEnumerable<IFilterTypeValueResolverFactory> _resolverStrategies;

    public FilterTypeValueResolverStrategy(IEnumerable<IFilterTypeValueResolverFactory> resolverStrategies)
    {
        _resolverStrategies = resolverStrategies;
    }

    public IFilterTypeValueResolver Create(FilterTypeEnum type)
    {
        // The first factory whose AppliesTo matches creates the resolver. A type with no factory
        // throws InvalidOperationException naming it.
        var factory = _resolverStrategies.FirstOrDefault(factory => factory.AppliesTo(type));
        if (factory == null)
        {
            throw new InvalidOperationException($"{type} not registered");
        }
        return factory.Create();
    }
}
