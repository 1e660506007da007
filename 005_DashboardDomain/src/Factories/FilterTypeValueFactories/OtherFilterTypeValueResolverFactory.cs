/*
 * Supplies a shared fallback value resolver, returning a new OtherFilterTypeValueResolver on each
 * call.
 */
using Dashboard.Domain.Interfaces.Factories;
using Dashboard.Domain.Interfaces.Resolvers;
using Dashboard.Domain.Models.Enums;
using Dashboard.Domain.Resolvers.FilterTypeResolvers;

namespace Dashboard.Domain.Factories.FilterTypeValueFactories
{
    public class OtherFilterTypeValueResolverFactory : IFilterTypeValueResolverFactory
    {
        public IFilterTypeValueResolver Create()
        {
            return new OtherFilterTypeValueResolver();
        }
        public bool AppliesTo(FilterTypeEnum type)
        {
            // Unlike the query-side fallback, this set includes Text but leaves out Select, which
            // SelectFilterTypeValueResolverFactory handles. Any value not listed returns false.
            return type switch
            {
                FilterTypeEnum.Date => true,
                FilterTypeEnum.Text => true,
                FilterTypeEnum.Drill => true,
                FilterTypeEnum.NewText => true,
                FilterTypeEnum.NewDate => true,
                _ => false,
            };
        }
    }
}
