/*
 * Carries English and Arabic names for a new dashboard together with one component, its switch
 * configuration and a required ControlId.
 */
using System;

namespace Dashboard.UiComponents.Dtos.Dashboard;

public class CreateDashboardWithComponentDto
{
    public string DashboardNameEn { get; set; }
    public string DashboardNameAr { get; set; }
    public Guid ComponentId { get; set; }
    public string SwitchConfiguration { get; set; }
    public required Guid ControlId { get; set; }
}
