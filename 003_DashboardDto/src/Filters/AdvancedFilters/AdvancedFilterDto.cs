/*
 * Holds a group of filter rules joined by Logic, plus SQL text.
 */
using System.Collections.Generic;

namespace Dashboard.Dto.Filters.AdvancedFilters
{
    public class AdvancedFilterDto
    {
        public string Logic { get; set; }
        public List<FilterBase> Rules { get; set; }
        public string Sql { get; set; }
    }
}
