/*
 * A dynamic-stream column with English and Arabic display names, a column type, an optional
 * description column and its type, and three nullable keys. Drilldown links to parent and child
 * columns run through DrilldownColumnField rows. DynamicStream groups ColumnField lists into
 * measures, date dimensions and dimensions.
 */
using Dashboard.Domain.Models.Enums;

namespace Dashboard.Domain.Models;

public class ColumnField : Entity
{
    public string DisplayNameEn { get; set; }

    public string DisplayNameAr { get; set; }

    public string ColumnName { get; set; }

    public string Identifier { get; set; }

    public FilterColumnTypeEnum ColumnType { get; set; }

    public string DescriptionColumnName { get; set; }

    public FilterColumnTypeEnum? DescriptionColumnType { get; set; }

    public Guid? MeasureId { get; set; }


    public Guid? DateDimensionId { get; set; }


    public Guid? DimensionId { get; set; }

    public List<DrilldownColumnField> ChildDrilldownColumns { get; set; }

    public List<DrilldownColumnField> ParentDrilldownColumns { get; set; }
}
