/*
 * Builds the data resolver for FilterQuery objects. Create hands each new FilterDataResolver only
 * the query runner strategy. AppliesTo accepts the FilterQuery type and nothing else.
 */
using Dashboard.Domain.Interfaces.Factories;
using Dashboard.Domain.Interfaces.Resolvers;
using Dashboard.Domain.Interfaces.Strategies;
using Dashboard.Domain.Models.Filters;
using Dashboard.Domain.Resolvers.DataResolvers;
using Microsoft.Extensions.Options;
using System;

namespace Dashboard.Domain.Factories.DataResolverFactories
{
    public class FilterQueryResolverFactory : IDataResolverFactory
    {
        private readonly IQueryRunnerStrategy _queryResolverStrategy;
        private readonly IFilterResolver _filterResolver;
        private readonly IOptions<DashboardSettings> _appSettings;

        public FilterQueryResolverFactory(IQueryRunnerStrategy queryResolverStrategy, IFilterResolver filterResolver,IOptions<DashboardSettings> appSettings)
        {
            _queryResolverStrategy = queryResolverStrategy;
            _filterResolver = filterResolver;
            _appSettings = appSettings;
        }
        public IDataResolver Create()
        {
            return new FilterDataResolver(_queryResolverStrategy);
        }

        public bool AppliesTo(Type type)
        {
            // This is exact type equality, so a class derived from FilterQuery does not match.
            return type == typeof(FilterQuery);
        }
    }
}
