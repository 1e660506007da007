/*
 * Returns a new SelectFilterTypeValueResolver on every Create call. AppliesTo claims only Select.
 */
using Dashboard.Domain.Interfaces.Factories;
using Dashboard.Domain.Interfaces.Resolvers;
using Dashboard.Domain.Models.Enums;
using Dashboard.Domain.Resolvers.FilterTypeResolvers;

namespace Dashboard.Domain.Factories.FilterTypeValueFactories
{
    public class SelectFilterTypeValueResolverFactory : IFilterTypeValueResolverFactory
    {
        public IFilterTypeValueResolver Create()
        {
            return new SelectFilterTypeValueResolver();
        }
        public bool AppliesTo(FilterTypeEnum type)
        {
            return FilterTypeEnum.Select == type;
        }
    }
}
