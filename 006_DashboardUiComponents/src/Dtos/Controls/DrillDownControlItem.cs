/*
 * Drill-down data: a value and control id with filters, each filter with an id, an index and a
 * type, plus a record pairing a Guid with a string.
 */
using System;
using System.Collections.Generic;

namespace Dashboard.UiComponents.Dtos.Controls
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

    /// <summary>
    /// As a record, two instances with the same id and value compare equal.
    /// </summary>
    public record DrillDownControlItemFilterValue(Guid id, string value);
}
