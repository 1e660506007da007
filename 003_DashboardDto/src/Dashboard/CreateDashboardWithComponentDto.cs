/*
 * Names a new dashboard in English and Arabic and gives the component to place on it; the required
 * ControlId must be given in an object initializer.
 */
using System;

namespace Dashboard.Dto.Dashboard
{
    public class CreateDashboardWithComponentDto
    {
        public string DashboardNameEn { get; set; }
        public string DashboardNameAr { get; set; }
        public Guid ComponentId { get; set; }
        public string SwitchConfiguration { get; set; }
        public required Guid ControlId { get; set; }
    }
}
