/*
 * Contract for a factory that makes an IDataResolver, selected by the CLR Type passed to
 * AppliesTo.
 */
using System;
using Dashboard.Domain.Interfaces.Resolvers;

namespace Dashboard.Domain.Interfaces.Factories;

public interface IDataResolverFactory
{
    IDataResolver Create();
    bool AppliesTo(Type type);
}
