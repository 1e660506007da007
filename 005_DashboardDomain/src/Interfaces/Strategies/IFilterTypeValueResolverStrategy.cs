/*
 * Factory returning the filter value resolver for a FilterTypeEnum, parallel to the query resolver
 * factory.
 */
using Dashboard.Domain.Interfaces.Resolvers;
using Dashboard.Domain.Models.Enums;

namespace Dashboard.Domain.Interfaces.Strategies
{
    public interface IFilterTypeValueResolverStrategy
    {
        public IFilterTypeValueResolver Create(FilterTypeEnum type);

    }
}
