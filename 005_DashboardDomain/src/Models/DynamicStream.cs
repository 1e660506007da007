/*
 * A queryable table with bilingual names, the DataSource it runs on, its measure, date-dimension
 * and dimension columns, and its filters. WidgetComponent puts TableName straight after FROM, and
 * MultiSelectFilter wraps it in parentheses in its FROM clause. Soft-delete state is kept in
 * IsDeleted and DeletedDate.
 */
using Dashboard.Domain.Models.Filters;

namespace Dashboard.Domain.Models;

public class DynamicStream : Entity
{
    public string TableName { get; set; }

    public string StreamNameEn { get; set; }

    public string StreamNameAr { get; set; }

    public string TableShortName { get; set; }

    public List<ColumnField> Measures { get; set; }
    
    public List<ColumnField> DateDimensions { get; set; }
    
    public List<ColumnField> Dimensions { get; set; }

    public DataSource DataSource { get; set; }

    public Guid DataSourceId { get; set; }
    public bool IsDeleted { get; set; }
    public DateTime? DeletedDate { get; set; }

    public List<Filter> Filters { get; set; }
}
