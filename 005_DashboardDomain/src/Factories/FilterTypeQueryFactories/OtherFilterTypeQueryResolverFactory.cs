/*
 * Supplies a shared fallback query resolver for several filter types at once. Create returns a new
 * OtherFilterTypeQueryResolver on each call. The Multi, MultiHavingRange, NewMulti and Text types
 * are claimed by their own factories, and any value outside the switch gets false.
 */
using Dashboard.Domain.Interfaces.Factories;
using Dashboard.Domain.Interfaces.Resolvers;
using Dashboard.Domain.Models.Enums;
using Dashboard.Domain.Resolvers.FilterTypeQueryResolvers;

namespace Dashboard.Domain.Factories.FilterTypeQueryFactories
{
    public class OtherFilterTypeQueryResolverFactory : IFilterTypeQueryResolverFactory
    {
        public IFilterTypeQueryResolver Create()
        {
            return new OtherFilterTypeQueryResolver();
        }
        public bool AppliesTo(FilterTypeEnum type)
        {
            // Matches Date, Select, Drill, NewText and NewDate. Text is not in this set.
            return type switch
            {
                FilterTypeEnum.Date => true,
                FilterTypeEnum.Select => true,
                FilterTypeEnum.Drill => true,
                FilterTypeEnum.NewText => true,
                FilterTypeEnum.NewDate => true,
                _ => false,
            };
        }
    }
}
