/*
 * Carries the ids and switch configuration for adding a component to a dashboard, and the required
 * ControlId must be set when the object is created.
 */
using System;

namespace Dashboard.Dto.Dashboard
{
    public class AddDashboardComponentDto
    {
        public Guid DashboardId { get; set; }
        public Guid ComponentId { get; set; }
        public string SwitchConfiguration { get; set; }
        public required Guid ControlId { get; set; }
    }
}
