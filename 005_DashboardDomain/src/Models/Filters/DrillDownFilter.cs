/*
 * A positioned drilldown entry that keys a filter, and optionally a control, with nullable integer
 * Name and Type.
 */
namespace Dashboard.Domain.Models.Filters;

public class DrillDownFilter : Entity
{
    public int Index { get; set; }
    public int? Name { get; set; }
    public int? Type { get; set; }

    public Guid? ControlId { get; set; }
    public Guid FilterId { get; set; }
}
