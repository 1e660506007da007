/*
 * One node of an advanced-filter tree, holding a value and an optional operation, or its own logic
 * and nested child rules.
 */
using System;
using System.Collections.Generic;

namespace Dashboard.UiComponents.Dtos.Filters.AdvancedFilters;

public class FilterBase
{
    public Guid Id { get; set; }
    public object Value { get; set; }
    public StringOperationEnumDto? Operation { get; set; }
    public string Logic { get; set; }
    public List<FilterBase> Rules { get; set; }
}
