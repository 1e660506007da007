/*
 * Returns a new MultiFilterTypeValueResolver on every Create call. AppliesTo claims only Multi,
 * which AdvancedFilterTypeValueResolverFactory also accepts.
 */
using Dashboard.Domain.Interfaces.Factories;
using Dashboard.Domain.Interfaces.Resolvers;
using Dashboard.Domain.Models.Enums;
using Dashboard.Domain.Resolvers.FilterTypeResolvers;

namespace Dashboard.Domain.Factories.FilterTypeValueFactories
{
    public class MultiFilterTypeValueResolverFactory : IFilterTypeValueResolverFactory
    {
        public IFilterTypeValueResolver Create()
        {
            return new MultiFilterTypeValueResolver();
        }
        public bool AppliesTo(FilterTypeEnum type)
        {
            return FilterTypeEnum.Multi == type;
        }
    }
}
