using Dashboard.UiComponents.Dtos.Enums;
using System;

namespace Dashboard.UiComponents.Dtos.Filters
{
    public class GetComponentFilterDto
    {
        public Guid Id { get; set; }
        /// <summary>
        /// Order of filter shown in pages
        /// </summary>
        public int Order { get; set; }
        /// <summary>
        /// Type of the filter
        /// </summary>
        public FilterTypeEnumDto Type { get; set; }
        /// <summary>
        /// Title of the filter
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Arabic counterpart of Title. This type has no property that picks between the two.
        /// </summary>
        public string TitleAr { get; set; }

        public bool IsManditory { get; set; }
        /// <summary>
        /// Type of the date filter
        /// </summary>
        public DateFilterTypeEnumDto? DateType { get; set; }
    }
}
