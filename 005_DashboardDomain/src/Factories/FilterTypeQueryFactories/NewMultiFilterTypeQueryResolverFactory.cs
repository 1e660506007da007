/*
 * Returns a new NewMultiFilterTypeQueryResolver on every Create call. AppliesTo claims only
 * NewMulti; Multi has its own factory.
 */
using Dashboard.Domain.Interfaces.Factories;
using Dashboard.Domain.Interfaces.Resolvers;
using Dashboard.Domain.Models.Enums;
using Dashboard.Domain.Resolvers.FilterTypeQueryResolvers;

namespace Dashboard.Domain.Factories.FilterTypeQueryFactories
{
    public class NewMultiFilterTypeQueryResolverFactory : IFilterTypeQueryResolverFactory
    {
        public IFilterTypeQueryResolver Create()
        {
            return new NewMultiFilterTypeQueryResolver();
        }
        public bool AppliesTo(FilterTypeEnum type)
        {
            return FilterTypeEnum.NewMulti == type;
        }
    }
}
