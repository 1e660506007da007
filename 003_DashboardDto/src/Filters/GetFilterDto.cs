/*
 * Returns a filter's definition with untyped values and configuration, default values in two
 * forms, titles in two languages and an optional mandatory flag; its Type is a plain int.
 */
using System;
using System.Collections.Generic;

namespace Dashboard.Dto.Filters
{
    public class GetFilterDto
    {
        public Guid ID { get; set; }
        public int Type { get; set; }
        public object Values { get; set; }
        public List<string> DefalutValues { get; set; }
        public object DefalutValues2 { get; set; }
        public string Title { get; set; }
        public object Configuration { get; set; }
        public object ClearDefaultValue { get; set; }
        public bool? IsMandatory { get; set; }
        public string TitleAr { get; set; }
    }
}
