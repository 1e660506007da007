/*
 * A directed drilldown link, stored by key, from a parent ColumnField to a child ColumnField.
 */
namespace Dashboard.Domain.Models;

public class DrilldownColumnField : Entity
{
    public Guid ParentId { get; set; }
    
    public ColumnField Parent { get; set; }
    
    public Guid ChildId { get; set; }
    
    public ColumnField Child { get; set; }
}
