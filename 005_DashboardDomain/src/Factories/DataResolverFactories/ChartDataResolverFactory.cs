/*
 * Builds data resolvers for chart components. The four injected services are captured once and
 * passed to a new ChartDataResolver on each Create call. AppliesTo selects by the component's
 * runtime type rather than by an enum.
 */
using Dashboard.Domain.Interfaces;
using Dashboard.Domain.Interfaces.Factories;
using Dashboard.Domain.Interfaces.Resolvers;
using Dashboard.Domain.Interfaces.Strategies;
using Dashboard.Domain.Resolvers.DataResolvers;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Options;
using System;
using System.Linq;

namespace Dashboard.Domain.Factories.DataResolverFactories
{
    public class ChartDataResolverFactory : IDataResolverFactory
    {
        private readonly IQueryRunnerStrategy _queryResolverStrategy;
        private readonly IFilterResolver _filterResolver;
        private readonly IOptions<DashboardSettings> _appSettings;
        private readonly IHttpContextAccessor _httpContextAccessor;

        public ChartDataResolverFactory(IQueryRunnerStrategy queryResolverStrategy, IFilterResolver filterResolver, IOptions<DashboardSettings> appSettings, IHttpContextAccessor httpContextAccessor)
        {
            _queryResolverStrategy = queryResolverStrategy;
            _filterResolver = filterResolver;
            _appSettings = appSettings;
            _httpContextAccessor = httpContextAccessor;
        }
        /// <summary>
        /// Each call returns a separate resolver instance that shares the same four dependencies.
        /// </summary>
        public IDataResolver Create()
        {
            return new ChartDataResolver(_queryResolverStrategy, _filterResolver, _appSettings, _httpContextAccessor);
        }
        public bool AppliesTo(Type type)
        {
            // GetInterfaces lists every interface the type implements, including ones it inherits
            // from base types. AnalysisComponent and GeneralComponent both declare IChart, so both
            // match.
            return type.GetInterfaces().Contains(typeof(IChart));
        }
    }
}
