/*
 * Input for creating or editing a dashboard component: placement on a dashboard by order and
 * width, a name, a query and data source, a chart type, configuration text, an active flag, switch
 * settings and filters.
 */
using Dashboard.UiComponents.Dtos.Controls;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Dashboard.UiComponents.Dtos.Charts;

public class GeneralComponentDto
{
    public Guid DashboardId { get; set; }

    /// <summary>
    /// Nullable, so Required fails when no order is entered instead of accepting 0.
    /// </summary>
    [Required]
    [Display(Name = "Order")]
    public int? Order { get; set; }


    /// <summary>
    /// Width is a string here, unlike the integer width in DashboardComponentConfigurationDto.
    /// </summary>
    [Required]
    [Display(Name = "Width")]
    public string Width { get; set; }
    public string Code { get; set; }


    [Required]
    [Display(Name = "Name")]
    public string Name { get; set; }
    public int ComponentType { get; set; }
    public bool IsDeleted { get; set; }


    [Required]
    [Display(Name = "Query")]
    public string Query { get; set; }

    [Required]
    [Display(Name = "DataSource")]
    public int? DataSource { get; set; }
    public int DataSourceEnum { get; set; }
    public bool IsQueryDependent { get; set; }
    public string Configuration { get; set; }


    [Required]
    [Display(Name = "Chart Type")]
    public int? ChartType { get; set; }
    /// <summary>
    /// New components are active unless this is set to false.
    /// </summary>
    public bool IsActive { get; set; } = true;
    /// <summary>
    /// Switch and Filters start as empty instances, so neither is null on a fresh object.
    /// </summary>
    public ControlConfigurationSwitchDto Switch { get; set; } = new ControlConfigurationSwitchDto();
    public List<AddComponentFilterDto> Filters { get; set; } = new List<AddComponentFilterDto>();
}
