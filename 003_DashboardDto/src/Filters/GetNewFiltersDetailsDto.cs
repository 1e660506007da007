/*
 * Groups a filter set into its text, date and multi-select filter lists.
 */
using System.Collections.Generic;

namespace Dashboard.Dto.Filters
{
    public class GetNewFiltersDetailsDto
    {
        public List<NewTextFilterDto> TextFilters { get; set; }
        public List<NewDateFilterDto> DateFilters { get; set; }
        public List<NewMultiSelectFilterDto> MultiSelectFilters { get; set; }

    }
}
