/*
 * A column-with-line query builder that runs the base query twice, tags one copy as column and the
 * other as line, and joins them with UNION. It leads with 0 AS Zero_Column and returns "4" for the
 * top option ordering.
 */
using Dashboard.Domain.Interfaces.Strategies;

namespace Dashboard.Domain.Resolvers.ChartBuilderResolvers.ColumnWithLineChart
{
    public class ColumnWithLineChartQueryBuilderResolver : ChartQueryBuilderBase
    {
        public ColumnWithLineChartQueryBuilderResolver(IQueryRunnerStrategy queryResolverStrategy) : base(queryResolverStrategy)
        {
        }

        protected override string GenerateBaseQuery(AliasModeEnum AliasMode = AliasModeEnum.None) =>
            base.GenerateBaseQuery(AliasMode).Replace("from", ", 'column' AS ChartType \nFROM", StringComparison.OrdinalIgnoreCase) +
            "\nUNION\n" +
            base.GenerateBaseQuery(AliasMode).Replace("from", ", 'line' AS ChartType \nFROM", StringComparison.OrdinalIgnoreCase);

        protected override string GenerateSelectColumns(AliasModeEnum AliasMode) =>
            AliasMode == AliasModeEnum.OnlyAlias ?
            base.GenerateSelectColumns(AliasMode) + "\n\t, ChartType" :
            base.GenerateSelectColumns(AliasMode);

        protected override List<string> GenerateStaticSelectColumnsFirst() =>
            new List<string> {
                "0 AS Zero_Column"
            };

        protected override string OrderByForTopOption() =>
            "4";
    }
}
