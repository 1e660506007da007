/*
 * Forms a tree of filter rules: each node has a value and an optional operation, and may nest
 * further rules joined by its own Logic.
 */
using Dashboard.Dto.Enums;

using Microsoft.Extensions.Localization;

using System;
using System.Collections.Generic;

namespace Dashboard.Dto.Filters.AdvancedFilters
{
    public class FilterBase
    {
        public Guid Id { get; set; }
        public object Value { get; set; }
        public StringOperationEnumDto? Operation { get; set; }
        public string Logic { get; set; }
        public List<FilterBase> Rules { get; set; }
    }
}
