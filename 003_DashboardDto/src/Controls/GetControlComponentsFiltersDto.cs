using Dashboard.Dto.Filters;
using System.Collections.Generic;

namespace Dashboard.Dto.Controls
{
    /// <summary>
    /// Pairs one control and its components with a list of component filters.
    /// </summary>
    public class GetControlComponentsFiltersDto
    {
        public ControlWithComponentsDto ControlComponents { get; set; }
        public List<GetComponentFilterDto> ComponentFilters { get; set; }
    }
}
