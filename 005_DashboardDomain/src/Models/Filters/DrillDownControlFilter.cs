/*
 * Holds a value for a control and a component, together with the DrillDownFilter rows that belong
 * to it.
 */
namespace Dashboard.Domain.Models.Filters;

public class DrillDownControlFilter : Entity
{
    public string Value { get; set; }

    public Guid Controlid { get; set; }

    public List<DrillDownFilter> DrillDownFilters { get; set; }
    public Guid ComponentId { get; set; }
}
