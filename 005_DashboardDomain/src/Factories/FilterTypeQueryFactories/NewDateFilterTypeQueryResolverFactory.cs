/*
 * Returns a new NewDateFilterTypeQueryResolver on every Create call. AppliesTo claims NewDate,
 * which OtherFilterTypeQueryResolverFactory also accepts.
 */
using Dashboard.Domain.Interfaces.Factories;
using Dashboard.Domain.Interfaces.Resolvers;
using Dashboard.Domain.Models.Enums;
using Dashboard.Domain.Resolvers.FilterTypeQueryResolvers;

namespace Dashboard.Domain.Factories.FilterTypeQueryFactories
{
    public class NewDateFilterTypeQueryResolverFactory : IFilterTypeQueryResolverFactory
    {
        public IFilterTypeQueryResolver Create()
        {
            return new NewDateFilterTypeQueryResolver();
        }
        public bool AppliesTo(FilterTypeEnum type)
        {
            return FilterTypeEnum.NewDate == type;
        }
    }
}
