/*
 * Input for updating a dashboard: its id, required English and Arabic names, and a layout of
 * width, order and margins for each component.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Dashboard.UiComponents.Dtos.Dashboard
{
    public class DashboardComponentConfigurationDto
    {
        public Guid Id { get; set; }

        /// <summary>
        /// The range is inclusive, so widths 2 through 12 pass and 1 or 13 fail.
        /// </summary>
        [Range(2,12)]
        public int Width { get; set; }

        public int Order { get; set; }

        /// <summary>
        /// Margins default to 0, which lies inside the allowed range.
        /// </summary>
        [Range(0, 12)]
        public int MarginBefore { get; set; } = 0;

        [Range(0, 12)]
        public int MarginAfter { get; set; } = 0;

        /// <summary>
        /// Every member is a value type, so the clone is fully independent of the original.
        /// </summary>
        public DashboardComponentConfigurationDto Clone()
        {
            return MemberwiseClone() as DashboardComponentConfigurationDto;
        }
    }

    public class UpdateDashboardDto
    {
        public Guid Id { get; set; }
        [Required(ErrorMessage = "En name is required", AllowEmptyStrings = false)]
        public string NameEn { get; set; }
        [Required(ErrorMessage = "Ar name is required", AllowEmptyStrings = false)]
        public string NameAr { get; set; }
        /// <summary>
        /// Stays null until assigned.
        /// </summary>
        public List<DashboardComponentConfigurationDto> ComponentConfiguration { get; set; }
    }
}
