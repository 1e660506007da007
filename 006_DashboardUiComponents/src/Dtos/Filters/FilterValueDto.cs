/*
 * Carries the values chosen for one filter: its id and type, the values as strings or key-value
 * pairs, and a flag with a column name and type for on-the-run filters.
 */
using Dashboard.UiComponents.Dtos.Enums;
using System;
using System.Collections.Generic;

namespace Dashboard.UiComponents.Dtos.Filters
{
    public class FilterValueDto
    {
        public Guid Id { get; set; }

        public string[] Values { get; set; }


        public List<KeyValuePair<string, string>> SelectKeyValue { get; set; }

        public FilterTypeEnumDto Type { get; set; }

        public ColumnTypeEnumDto OnTheRunColumnType { get; set; }

        public string OnTheRunColumnName { get; set; }

        public bool IsOnTheRunFilter { get; set; }
    }
}
