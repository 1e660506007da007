/*
 * Returns a new MultiHavingFilterTypeValueResolver on every Create call. AppliesTo claims only
 * MultiHavingRange; plain Multi goes to the Multi value factories.
 */
using Dashboard.Domain.Interfaces.Factories;
using Dashboard.Domain.Interfaces.Resolvers;
using Dashboard.Domain.Models.Enums;
using Dashboard.Domain.Resolvers.FilterTypeResolvers;

namespace Dashboard.Domain.Factories.FilterTypeValueFactories
{
    public class MultiHavingFilterTypeValueResolverFactory : IFilterTypeValueResolverFactory
    {
        public IFilterTypeValueResolver Create()
        {
            return new MultiHavingFilterTypeValueResolver();
        }
        public bool AppliesTo(FilterTypeEnum type)
        {
            return type == FilterTypeEnum.MultiHavingRange;
        }
    }
}
