/*
 * Carries a dashboard's edited names and its components' placements; validation rejects either
 * name when it is null or empty, showing the fixed English message attached to that property.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Dashboard.Dto.Dashboard
{
    public class UpdateDashboardDto
    {
        public Guid Id { get; set; }

        [Required(AllowEmptyStrings = false, ErrorMessage = "En name is required")]
        public string NameEn { get; set; }

        [Required(AllowEmptyStrings = false, ErrorMessage = "Ar name is required")]
        public string NameAr { get; set; }
        public List<DashboardComponentConfigurationDto> ComponentConfiguration { get; set; }
    }
}
