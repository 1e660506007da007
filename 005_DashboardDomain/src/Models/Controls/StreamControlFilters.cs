/*
 * Carries the values chosen for one filter, keyed by the filter's Id and tagged with its
 * FilterTypeEnum, as either strings or key-value pairs.
 */
using Dashboard.Domain.Models.Enums;
using System;
using System.Collections.Generic;

namespace Dashboard.Domain.Models.Controls
{
    public class StreamControlFilters
    {
        public Guid Id { get; set; }
        public string[] Values { get; set; }
        public List<KeyValuePair<string,string>> SelectKeyValue { get; set; }
        public FilterTypeEnum Type { get; set; }
    }
}
