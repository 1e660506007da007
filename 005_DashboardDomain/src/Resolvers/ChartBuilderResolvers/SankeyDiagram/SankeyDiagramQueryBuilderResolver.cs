/*
 * Sankey variant of the shared SQL builder, with a constant zero column first and ordinal 4 for
 * old-mode ranking.
 */
using Dashboard.Domain.Interfaces.Resolvers;
using Dashboard.Domain.Interfaces.Strategies;
using System.Collections.Generic;

namespace Dashboard.Domain.Resolvers.ChartBuilderResolvers.SankeyDiagram
{
    public  class SankeyDiagramQueryBuilderResolver:ChartQueryBuilderBase
    {
        #region Constructor
        public SankeyDiagramQueryBuilderResolver(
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
            // Zero_Column, the first X axis, and the second X axis or OneAxisMode come first, so
            // ordinal 4 is the first Y-axis aggregate.
            return "4";
        }
        #endregion
    }
}
