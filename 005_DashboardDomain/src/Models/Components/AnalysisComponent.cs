/*
 * Describes a chart that is defined by column choices rather than hand-written SQL. GetQuery packs
 * the axes, aggregation, date grouping, row limit and source table into a QueryBuilderDto, then
 * hands it to the query builder that the static chart strategy returns for ChartType.
 * GetChartConfiguration asks the same strategy for a configuration builder. GetData wraps this
 * component with the request's filter values and passes it to the data resolver chosen for its
 * runtime type.
 */
using Dashboard.Domain.Interfaces;
using Dashboard.Domain.Interfaces.Strategies;
using Dashboard.Domain.Models.Controls;
using Dashboard.Domain.Models.Enums;
using Dashboard.Dto;
using Dashboard.Dto.DataRequest;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Threading.Tasks;

namespace Dashboard.Domain.Models.Components
{
    public class AnalysisComponent : Component, IDataComponent, IChart, IChartConfiguration, IValidatableObject
    {
        public DataSourceEnum DataSourceEnum { get; set; }
        public ColumnField YAxis { get; set; }
        public List<ColumnField> YAxisModes { get; set; }
        public Guid? YAxisId { get; set; }
        public ColumnField SecondXAxis { get; set; }
        public Guid? SecondXAxisId { get; set; }
        public ColumnField FirstXAxis { get; set; }
        public Guid? FirstXAxisId { get; set; }
        public MeasureCalculationEnum MeasureCalculation { get; set; }
        public Guid? DynamicStreamId { get; set; }
        public DynamicStream? DynamicStream { get; set; }
        public string? TableName { get; set; }
        public DateGroupingEnum DateGrouping { get; set; }
        public string? Where { get; set; }
        public bool IsQueryDependent { get; set; }
        public ChartTypeEnum ChartType { get; set; }
        public string FilterCondition { get; set; }
        public string? FilterConditionJson { get; set; }
        public List<StreamControlFilters>? StreamFilters { get; set; }
        public LimitResultModeEnum LimitResultOperation { get; set; }
        public TopOptionModeEnum LimitResultMode { get; set; }
        public int LimitRowCount { get; set; }
        public string GetQuery()
        {
            // The builder is chosen by ChartType, so a column chart and a column-with-line chart
            // produce different SQL from the same fields.
            var builder = StaticData.ChartBuilderStrategy.CreateQueryBuilder(ChartType);

            // ToList copies YAxisModes, so appending YAxis never changes the stored list, and a
            // null list becomes empty. For example, two modes plus a set YAxis give three entries,
            // with YAxis last.
            var yAxises = YAxisModes?.ToList() ?? new List<ColumnField>();

            if (YAxis != null)
                yAxises.Add(YAxis);

            var query = new QueryBuilderDto
            {
                DataSource = DataSourceEnum,
                FirstXAxis = FirstXAxis,
                SecondXAxis = SecondXAxis,
                YAxises = yAxises,
                AggregationFunction = MeasureCalculation,
                DateGrouping = DateGrouping,
                WhereCondition = GetWhere(),
                TableName = GetTableName(),
                SourceFilterCondition = FilterCondition,
                LimitRowCount = LimitRowCount,
                LimitResultOperation = LimitResultOperation,
                LimitResultMode = LimitResultMode
            };
            return (builder.GenerateQuery(query));
        }


        public string GetChartConfiguration()
        {
            var builder = StaticData.ChartBuilderStrategy.CreateConfigurationBuilder(ChartType);
            return (builder.GenerateConfiguration());
        }

        private string GetWhere()
        {
            // The result always ends with the [where] placeholder. For example, Where = "A = 1"
            // gives "A = 1 AND [where]", and null gives "[where]". Only null counts as absent: an
            // empty string gives " AND [where]".
            return Where == null ? "[where]" : Where + " AND [where]";
        }

        public string GetTableName()
        {

            // A linked DynamicStream always takes precedence, even when its own TableName is null;
            // the component's TableName is used only when no stream is attached.
            return this.DynamicStream != null ? this.DynamicStream.TableName : TableName;
        }

        public Task<object> GetData(DataComponentRequestDto dataComponentRequestDto, IDataResolverStrategy dataResolverStrategy)
        {
            // The resolver is picked by runtime type. ChartDataResolverFactory's AppliesTo accepts
            // this type because it implements IChart.
            return dataResolverStrategy.Create(GetType()).Resolve(new GetDataResolverDto(this, dataComponentRequestDto.FilterValues, dataComponentRequestDto.IsArchiving, dataComponentRequestDto.OracleControlId, dataComponentRequestDto.UnitValue, dataComponentRequestDto.AdvancedFilter));
        }

        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            // Always returns an empty list, so this object never reports a validation error of its
            // own.
            return new List<ValidationResult>();
        }
    }
}
