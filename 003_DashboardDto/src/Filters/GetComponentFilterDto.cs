/*
 * Lists a filter attached to a component, with its order, type, titles in two languages, a
 * mandatory flag and an optional date type.
 */
using Dashboard.Dto.Enums;

using System;

namespace Dashboard.Dto.Filters
{
    public class GetComponentFilterDto
    {
        public Guid Id { get; set; }
        public int Order { get; set; }
        public FilterTypeEnumDto Type { get; set; }
        public string Title { get; set; }
        public string TitleAr { get; set; }
        public bool IsManditory { get; set; }
        public DateFilterTypeEnumDto? DateType { get; set; }
    }
}
