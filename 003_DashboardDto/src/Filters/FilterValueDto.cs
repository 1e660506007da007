/*
 * Carries the values chosen for one filter, as strings or key-value pairs, along with its type;
 * on-the-run filters also give a column name and column type.
 */
using Dashboard.Dto.Enums;

using System;
using System.Collections.Generic;

namespace Dashboard.Dto.Filters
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
