/*
 * Pie variant of the shared SQL builder. It uses only the first X axis, leads with the constant
 * NewPie column, and ranks old-mode top queries by ordinal 3.
 */
using Dashboard.Domain.Interfaces.Resolvers;
using Dashboard.Domain.Interfaces.Strategies;
using Dashboard.Domain.Models;
using Dashboard.Domain.Models.Enums;
using System.Collections.Generic;

namespace Dashboard.Domain.Resolvers.ChartBuilderResolvers.PieChart
{
    public class PieChartQueryBuilderResolver : ChartQueryBuilderBase
    {
        #region Constructor
        public PieChartQueryBuilderResolver(
            IQueryRunnerStrategy queryResolverStrategy) : base(queryResolverStrategy)
        {

        }


        #endregion
        #region Override Methods
        /// <summary>
        /// Dropping the second X axis also drops the OneAxisMode constant. GroupByStatement calls
        /// this method, so grouping uses the first axis alone.
        /// </summary>
        protected override string GetFirstColumnAndSecondColumn(bool isSelect, AliasModeEnum AliasMode)
        {
            //in cse of pie chart only use the first axis mode
            return TryGetDateFormat(QueryBuilderModel.FirstXAxis, AliasMode);
        }

        #endregion

        #region Methods
        protected override List<string>? GenerateStaticSelectColumnsFirst()
        {

            return new List<string> {
                "'NewPie' AS NewPie",
            };
        }
        protected override string OrderByForTopOption()
        {
            // Ordinal 3 is the first Y-axis aggregate, coming after NewPie and the first X axis.
            return "3";
        }
        #endregion








    }
}
