/*
 * Pairs a control and its components with a list of component filters.
 */
using Dashboard.UiComponents.Dtos.Filters;
using System.Collections.Generic;

namespace Dashboard.UiComponents.Dtos.Controls;

public class GetControlComponentsFiltersDto
{
    public ControlWithComponentsDto ControlComponents { get; set; }
    public List<GetComponentFilterDto> ComponentFilters { get; set; }
}
