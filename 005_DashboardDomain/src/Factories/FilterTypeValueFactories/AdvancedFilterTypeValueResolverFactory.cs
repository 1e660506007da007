/*
 * Returns a new AdvancedFilterTypeValueResolver on every Create call. AppliesTo claims Multi, the
 * same type that MultiFilterTypeValueResolverFactory accepts.
 */
using Dashboard.Domain.Interfaces.Factories;
using Dashboard.Domain.Interfaces.Resolvers;
using Dashboard.Domain.Models.Enums;
using Dashboard.Domain.Resolvers.FilterTypeResolvers;

namespace Dashboard.Domain.Factories.FilterTypeValueFactories
{
    public class AdvancedFilterTypeValueResolverFactory : IFilterTypeValueResolverFactory
    {
        public IFilterTypeValueResolver Create()
        {
            return new AdvancedFilterTypeValueResolver();
        }
        public bool AppliesTo(FilterTypeEnum type)
        {
            return FilterTypeEnum.Multi == type;
        }
    }
}
