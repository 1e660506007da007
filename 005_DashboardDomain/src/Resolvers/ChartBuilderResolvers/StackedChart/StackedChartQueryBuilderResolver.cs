/*
 * Stacked-chart variant of the shared SQL builder, with a constant zero column first and old-mode
 * ranking by ordinal 4.
 */
using Dashboard.Domain.Interfaces.Resolvers;
using Dashboard.Domain.Interfaces.Strategies;
using Dashboard.Domain.Models;
using Dashboard.Domain.Models.Enums;
using System.Collections.Generic;

namespace Dashboard.Domain.Resolvers.ChartBuilderResolvers.StackedChart
{
    public class StackedChartQueryBuilderResolver : ChartQueryBuilderBase
    {
        #region Constructor
        public StackedChartQueryBuilderResolver(
            IQueryRunnerStrategy queryResolverStrategy) : base(queryResolverStrategy)
        {

        }


        #endregion


        #region Methods
        protected override List<string> GenerateStaticSelectColumnsFirst()
        {

            return new List<string>{
                "0 AS Zero_Column",
            };
        }
        protected override string OrderByForTopOption()
        {
            // Zero_Column, the first X axis, and the second X axis or OneAxisMode slot come first,
            // so ordinal 4 is the first Y-axis aggregate.
            return "4";
        }
        #endregion








    }
}
