/*
 * Groups new filter definitions by kind into lists of text, date and multi-select filters.
 */
using System.Collections.Generic;

namespace Dashboard.UiComponents.Dtos.Filters
{
    public class GetNewFiltersDetailsDto
    {
        public List<NewTextFilterDto> TextFilters { get; set; }

        public List<NewDateFilterDto> DateFilters { get; set; }

        public List<NewMultiSelectFilterDto> MultiSelectFilters { get; set; }
    }
}
