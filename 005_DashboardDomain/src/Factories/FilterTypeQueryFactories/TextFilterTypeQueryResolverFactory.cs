/*
 * Returns a new TextFilterTypeQueryResolver on every Create call. AppliesTo claims only Text,
 * which the fallback query factory leaves out.
 */
using Dashboard.Domain.Interfaces.Factories;
using Dashboard.Domain.Interfaces.Resolvers;
using Dashboard.Domain.Models.Enums;
using Dashboard.Domain.Resolvers.FilterTypeQueryResolvers;

namespace Dashboard.Domain.Factories.FilterTypeQueryFactories
{
    public class TextFilterTypeQueryResolverFactory : IFilterTypeQueryResolverFactory
    {
        public IFilterTypeQueryResolver Create()
        {
            return new TextFilterTypeQueryResolver();
        }
        public bool AppliesTo(FilterTypeEnum type)
        {
            return FilterTypeEnum.Text == type;
        }
    }
}
