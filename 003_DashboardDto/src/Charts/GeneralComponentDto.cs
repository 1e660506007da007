/*
 * Input for creating or editing a general dashboard component, including order, width, name,
 * query, data source, chart type, an optional switch and filters. [Required] on the nullable ints
 * Order, DataSource and ChartType rejects only null, while Width, Name and Query also reject empty
 * strings. ComponentType and DataSourceEnum carry no checks.
 */
using Dashboard.Dto.Controls;
using Dashboard.Dto.Enums;
using System.ComponentModel.DataAnnotations;

namespace Dashboard.Dto.Charts
{
    public class GeneralComponentDto
    {
        public Guid DashboardId { get; set; }
        /// <summary>
        /// Nullable so an omitted order fails validation, while 0 still passes.
        /// </summary>
        [Required]
        [Display(Name = "Order")]
        public int? Order { get; set; }

        [Required]
        [Display(Name = "Width")]
        public string Width { get; set; }

        public string Code { get; set; }

        [Required]
        [Display(Name = "Name")]
        public string Name { get; set; }

        public int ComponentType { get; set; }
        /// <summary>
        /// New components start active unless the caller clears this.
        /// </summary>
        public bool IsActive { get; set; } = true;

        public bool IsDeleted { get; set; }

        [Required]
        [Display(Name = "Query")]
        public string? Query { get; set; }

        [Required]
        [Display(Name = "DataSource")]
        public int? DataSource { get; set; }

        public int DataSourceEnum { get; set; }
        public bool IsQueryDependent { get; set; }

        [Display(Name = "Configuration")]
        public string? Configuration { get; set; }

        [Required]
        [Display(Name = "Chart Type")]
        public int? ChartType { get; set; }
        /// <summary>
        /// Switch and Filters are created empty so callers can add to them without a null check.
        /// </summary>
        public ControlConfigurationSwitchDto Switch { get; set; } = new ControlConfigurationSwitchDto();
        public List<AddComponentFilterDto> Filters { get; set; } = new List<AddComponentFilterDto>();
    }
}
