/*
 * Links one Filter to one dashboard component placement, optionally through a FilterQuery. It
 * carries that link's filter order, default value, clear-default query text and a nullable
 * mandatory flag.
 */
using Dashboard.Domain.Models.Filters;

namespace Dashboard.Domain.Models.Dashboards;

public class DashboardComponentFilter : Entity
{
    public DashboardComponent DashboardComponent { get; set; }

    public Filter Filter { get; set; }

    public Guid DashboardComponentId { get; set; }

    public Guid FilterId { get; set; }

    public FilterQuery FilterQuery { get; set; }

    public Guid? FilterQueryId { get; set; }

    public int FilterOrder { get; set; }

    public string ClearDefaultValueQuery { get; set; }

    public string DefaultValue { get; set; }

    public bool? IsMandatory { get; set; }
}
