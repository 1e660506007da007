/*
 * A column-chart query builder that overrides only two base hooks. It puts a constant 0 AS
 * Zero_Column first among the static select columns and returns "4" as the ORDER BY used for the
 * top option.
 */
using Dashboard.Domain.Interfaces.Strategies;

namespace Dashboard.Domain.Resolvers.ChartBuilderResolvers.ColumnChart
{
    public class ColumnChartQueryBuilderResolver : ChartQueryBuilderBase
    {
        public ColumnChartQueryBuilderResolver(IQueryRunnerStrategy queryResolverStrategy) : base(queryResolverStrategy)
        {
        }

        protected override List<string> GenerateStaticSelectColumnsFirst() =>
            new List<string> {
                "0 AS Zero_Column"
            };

        protected override string OrderByForTopOption() =>
            "4";
    }
}
