/*
 * Returns a new MultiHavingFilterTypeQueryResolver on every Create call. AppliesTo claims only
 * MultiHavingRange; plain Multi goes to MultiFilterTypeQueryResolverFactory.
 */
using Dashboard.Domain.Interfaces.Factories;
using Dashboard.Domain.Interfaces.Resolvers;
using Dashboard.Domain.Models.Enums;
using Dashboard.Domain.Resolvers.FilterTypeQueryResolvers;

namespace Dashboard.Domain.Factories.FilterTypeQueryFactories
{
    public class MultiHavingFilterTypeQueryResolverFactory : IFilterTypeQueryResolverFactory
    {
        public IFilterTypeQueryResolver Create()
        {
            return new MultiHavingFilterTypeQueryResolver();
        }
        public bool AppliesTo(FilterTypeEnum type)
        {
            return FilterTypeEnum.MultiHavingRange == type;
        }
    }
}
