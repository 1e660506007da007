/*
 * Describes one chart query: the data source, table, conditions, axis columns, date grouping,
 * aggregation and an optional row limit.
 */
using Dashboard.Domain.Models;
using Dashboard.Domain.Models.Enums;
using System.Collections.Generic;

namespace Dashboard.Domain
{
    public class QueryBuilderDto
    {
        public DataSourceEnum DataSource { get; set; }

        public string TableName { get; set; }

        public string WhereCondition { get; set; }

        public ColumnField FirstXAxis { get; set; }

        public ColumnField SecondXAxis { get; set; }

        public List<ColumnField> YAxises { get; set; }

        public DateGroupingEnum DateGrouping { get; set; }

        public MeasureCalculationEnum AggregationFunction { get; set; }

        /// <summary>
        /// Names and enum types cross here: LimitResultOperation holds a LimitResultModeEnum, and
        /// LimitResultMode holds a TopOptionModeEnum.
        /// </summary>
        public LimitResultModeEnum LimitResultOperation { get; set; }

        public TopOptionModeEnum LimitResultMode { get; set; }

        public int LimitRowCount { get; set; }

        public string SourceFilterCondition { get; set; }
    }
}
