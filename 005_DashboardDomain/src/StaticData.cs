/*
 * Process-wide static holders for the service provider, builder strategies and settings. They must
 * be assigned before code such as FilterResolver reads them.
 */
using Microsoft.Extensions.Options;
using System;
using Dashboard.Domain.Interfaces.Strategies;

namespace Dashboard.Domain
{
    public class StaticData
    {
        public static IServiceProvider Provider;

        public static IChartBuilderStrategy ChartBuilderStrategy;

        public static IQueryRunnerStrategy QueryRunnerStrategy;

        public static IOptions<DashboardSettings> DashboardSettings = null;
    }
}
