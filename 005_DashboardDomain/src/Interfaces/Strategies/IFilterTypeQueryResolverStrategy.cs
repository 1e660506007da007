/*
 * Factory returning the filter query resolver for a FilterTypeEnum, such as Date or Multi.
 */
using Dashboard.Domain.Interfaces.Resolvers;
using Dashboard.Domain.Models.Enums;

namespace Dashboard.Domain.Interfaces.Strategies
{
    public interface IFilterTypeQueryResolverStrategy
    {
        public IFilterTypeQueryResolver Create(FilterTypeEnum type);

    }
}
