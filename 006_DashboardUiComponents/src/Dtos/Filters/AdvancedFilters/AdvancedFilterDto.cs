/*
 * Root of an advanced filter: a logic string joining its rule tree, plus an Sql string.
 */
using System.Collections.Generic;

namespace Dashboard.UiComponents.Dtos.Filters.AdvancedFilters;

public class AdvancedFilterDto
{
    public string Logic { get; set; }
    public List<FilterBase> Rules { get; set; }
    public string Sql { get; set; }
}
