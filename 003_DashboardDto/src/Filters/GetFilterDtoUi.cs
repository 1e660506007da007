/*
 * Returns a filter for display, with a typed FilterTypeEnumDto, values as nested lists of objects,
 * default values and titles in two languages.
 */
using Dashboard.Dto.Enums;

using System;
using System.Collections.Generic;
using System.Threading;

namespace Dashboard.Dto.Filters
{
    public class GetFilterDtoUI
    {
        public Guid ID { get; set; }
        public FilterTypeEnumDto Type { get; set; }
        public List<List<object>> Values { get; set; }
        public List<string> DefalutValues { get; set; }
        public object DefalutValues2 { get; set; }
        /// <summary>
        /// Picks TitleAr when the current thread's culture has the two-letter code "ar", for
        /// example "ar-EG", and Title for any other culture, reading the culture on each access.
        /// </summary>
        public string LocalizedTitle => Thread.CurrentThread.CurrentCulture.TwoLetterISOLanguageName == "ar" ? TitleAr : Title;
        public string Title { get; set; }
        public object Configuration { get; set; }

        public object ClearDefaultValue { get; set; }
        public bool? IsMandatory { get; set; }
        public string TitleAr { get; set; }
    }
}
