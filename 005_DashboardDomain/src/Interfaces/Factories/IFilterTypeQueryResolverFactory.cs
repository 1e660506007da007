/*
 * Contract for a factory of filter query resolvers, chosen per FilterTypeEnum value through
 * AppliesTo.
 */
using Dashboard.Domain.Interfaces.Resolvers;
using Dashboard.Domain.Models.Enums;

namespace Dashboard.Domain.Interfaces.Factories;

public interface IFilterTypeQueryResolverFactory
{
    IFilterTypeQueryResolver Create();
    bool AppliesTo(FilterTypeEnum type);
}
