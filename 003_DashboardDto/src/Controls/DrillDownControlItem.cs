/*
 * Drill-down link types: an item names a value and a target control with index-typed filters.
 * DrillDownControlItemFilterValue is a record, so two instances with equal id and value compare
 * equal and hash alike, which makes them usable as set or dictionary keys.
 */
using System;
using System.Collections.Generic;

namespace Dashboard.Dto.Controls
{
    public class DrillDownControlItem
    {
        public string Value { get; set; }
        public string Controlid { get; set; }
        public List<DrillDownControlItemFilter> Filter { get; set; }
    }
    public class DrillDownControlItemFilter
    {
        public string Id { get; set; }
        public int Index { get; set; }
        public int Type { get; set; }
    }
    public record DrillDownControlItemFilterValue
    {
        public DrillDownControlItemFilterValue(Guid id, string value)
        {
            this.id = id;
            this.value = value;
        }

        public Guid id { get; init; }
        public string value { get; init; }

    }
}
