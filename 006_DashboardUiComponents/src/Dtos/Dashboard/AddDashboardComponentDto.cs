/*
 * Carries the ids and switch configuration for adding one component to a dashboard; callers must
 * set ControlId when creating it.
 */
using System;

namespace Dashboard.UiComponents.Dtos.Dashboard;

public class AddDashboardComponentDto
{
    public Guid DashboardId { get; set; }
    public Guid ComponentId { get; set; }
    public string SwitchConfiguration { get; set; }
    public required Guid ControlId { get; set; }
}
