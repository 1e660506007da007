/*
 * Places one Component on one dashboard, with its display order, an optional width and a
 * switch-configuration string. The filters for that placement are held as DashboardComponentFilter
 * rows.
 */
using Dashboard.Domain.Models.Components;
using Dashboard.Domain.Models.Filters;

namespace Dashboard.Domain.Models.Dashboards;

public class DashboardComponent : Entity
{
    public Guid DashboardId { get; set; }

    public Guid ComponentId { get; set; }
    
    public string SwitchConfiguration { get; set; }

    public int Order { get; set; }

    public string? Width { get; set; }
    
    public Component Component { get; set; }

    public DashBoardEntity? Dashboard { get; set; }

    public List<DashboardComponentFilter> DashboardComponentFilters { get; set; }
}
