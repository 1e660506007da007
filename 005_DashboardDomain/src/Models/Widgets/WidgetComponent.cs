/*
 * A chart widget that builds its own aggregate SQL from its figures, resolves its data through a
 * strategy, supplies a chart configuration and validates itself. GetQuery walks the figures by
 * Order and turns each into a rounded aggregate column. A measure figure expands into one column
 * per measure of the dynamic stream. The table name and a WHERE part are then appended. A
 * query-dependent widget must have neither figures nor Where. Any other widget needs at least one
 * figure and no TableName, so its table comes from DynamicStream.
 */
using Dashboard.Domain.Extensions;
using Dashboard.Domain.Interfaces;
using Dashboard.Domain.Interfaces.Strategies;
using Dashboard.Domain.Models.Components;
using Dashboard.Domain.Models.Enums;
using Dashboard.Dto.DataRequest;
using System.ComponentModel.DataAnnotations;

namespace Dashboard.Domain.Models.Widgets;

public class WidgetComponent : Component, IDataComponent, IChart, IChartConfiguration, IValidatableObject
{
    public string Title { get; set; }

    public ChartTypeEnum ChartType { get; set; } = ChartTypeEnum.PieChart;

    public DataSourceEnum DataSourceEnum { get; set; }

    public int WidgetType { get; set; }
    
    public List<WidgetFigure> Figures { get; set; }

    
    public Guid? DynamicStreamId { get; set; }

    public DynamicStream DynamicStream { get; set; }
    
    public string TableName { get; set; }

    public bool IsQueryDependent { get; set; }

    public string Where { get; set; }
    
    public string GetQuery()
    {
        var query = "SELECT ";
        // A measure figure needs DynamicStream with Measures loaded. A plain figure with no Column
        // gives a null column name, which interpolates as an empty argument.
        foreach (var field in Figures.OrderBy(x => x.Order).ToList())
        {
            if (field.IsMeasure)
            {
                foreach (var measure in DynamicStream.Measures)
                {
                    // For example, a Sum measure figure over measures X and Y adds "ROUND(SUM
                    // (X),2) ,ROUND(SUM (Y),2) ,".
                    query += GetSelectColumn(field.Calculation, measure.ColumnName, field.Condition);
                }
            }
            else
            {
                query += GetSelectColumn(field.Calculation, field.Column?.ColumnName, field.Condition);
            }
        }

        // Removes the last character, which is the trailing comma every column part ends with. If
        // no figure produced a column, it cuts the space after SELECT instead.
        query = query[..^1];
        // Example: figures Count over Id and Sum over Amount, on table T with no Where, give
        // "SELECT ROUND(COUNT (Id),2) ,ROUND(SUM (Amount),2)  FROM T  Where [where]".
        query += " FROM " + GetTableName() + " " + GetWhere();
        return query;
    }

    public Task<object> GetData(DataComponentRequestDto dataComponentRequestDto, IDataResolverStrategy dataResolverStrategy)
    {
        // Passes the widget as an IDataComponent to the resolver chosen for its runtime type,
        // together with the request's filter values, archiving flag, control id, unit value and
        // advanced filter.
        IDataComponent dataComponent = this;
        return dataResolverStrategy.Create(GetType()).Resolve(new GetDataResolverDto(dataComponent, dataComponentRequestDto.FilterValues, dataComponentRequestDto.IsArchiving, dataComponentRequestDto.OracleControlId, dataComponentRequestDto.UnitValue, dataComponentRequestDto.AdvancedFilter));
    }

    public string GetChartConfiguration()
    {
        // The builder is chosen from ChartType, which defaults to PieChart.
        return StaticData.ChartBuilderStrategy.CreateConfigurationBuilder(ChartType).GenerateConfiguration();
    }

    public string GetTableName()
    {
        // A linked dynamic stream's table takes precedence over the TableName property.
        if (DynamicStream != null)
        {
            return DynamicStream.TableName;
        }
        else return TableName;
    }

    public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
    {
        // Every failing rule is yielded, rather than stopping at the first one.
        if (Title.IsEmptyString())
        {
            yield return new ValidationResult("Title is Required");
        }

        if (IsQueryDependent)
        {
            if (Figures != null)
            {
                yield return new ValidationResult("Query Component shouldn't have Figures");
            }
            if (Where != null)
            {
                yield return new ValidationResult("Query Component shouldn't have Where");
            }
        }

        if (!IsQueryDependent)
        {
            if (Figures == null)
            {
                yield return new ValidationResult("Figures is Required ");
            }
            if (Figures != null && Figures.Count == 0)
            {
                yield return new ValidationResult("Figure can't be empty");
            }
            if (TableName != null)
            {
                yield return new ValidationResult("TableName is not Required");
            }
        }
    }

    private string GetSelectColumn(AggregateEnum calculation, string columnName, string condition)
    {
        // The aggregate is chosen from calculation, and every variant is rounded to 2 places and
        // ends with " ,". An AggregateEnum value not listed here gives an empty string.
        var columnPart = "";
        var column = columnName;
        if (condition != null)
        {
            // Rows that fail the condition become NULL, and the aggregate skips them. For example,
            // condition Status = 1 on Amount gives "CASE WHEN Status = 1 THEN Amount END".
            column = $"CASE WHEN {condition} THEN {columnName} END";
        }

        switch (calculation)
        {
            case AggregateEnum.Sum:
                columnPart = $"ROUND(SUM ({column}),2) ,";
                break;
            case AggregateEnum.Count:
                columnPart = $"ROUND(COUNT ({column}),2) ,";
                break;
            case AggregateEnum.Countdistinct:
                columnPart = $"ROUND(COUNT (DISTINCT {column}),2) ,";
                break;
            case AggregateEnum.Avg:
                columnPart = $"ROUND(AVG ({column}),2) ,";
                break;
            case AggregateEnum.Min:
                columnPart = $"ROUND(MIN ({column}),2) ,";
                break;
            case AggregateEnum.Max:
                columnPart = $"ROUND(MAX ({column}),2) ,";
                break;
        }

        return columnPart;
    }

    private string GetWhere()
    {
        // With no Where, the literal " Where [where]" is returned. A set Where is appended as
        // given, with no keyword added.
        return Where == null ? " Where [where]" : Where;
    }
}
