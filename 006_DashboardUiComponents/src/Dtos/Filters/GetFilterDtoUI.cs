using Dashboard.UiComponents.Dtos.Enums;
using System;
using System.Collections.Generic;
using System.Threading;

namespace Dashboard.UiComponents.Dtos.Filters
{
    /// <summary>
    /// UI filter shape. Values is a list of rows, and each row is a list of objects. LocalizedTitle
    /// reads the thread culture on every access. It returns TitleAr only while the language is
    /// "ar", and that is null if TitleAr was never set.
    /// </summary>
    public class GetFilterDtoUI
    {
        public Guid ID { get; set; }
        /// <summary>
        /// Type of the filter
        /// </summary>
        public FilterTypeEnumDto Type { get; set; }
        /// <summary>
        /// All Possible values for Multi-select filter
        /// </summary>
        public List<List<object>> Values { get; set; }
        /// <summary>
        /// Defalut values for Multi-select filter
        /// </summary>
        public List<string> DefalutValues { get; set; }
        /// <summary>
        /// Untyped and separate from DefalutValues. Nothing here keeps the two in step.
        /// </summary>
        public object DefalutValues2 { get; set; }
        /// <summary>
        /// Translated Title of the filter
        /// </summary>
        public string LocalizedTitle => Thread.CurrentThread.CurrentCulture.TwoLetterISOLanguageName == "ar" ? TitleAr : Title;
        /// <summary>
        /// Title of the filter
        /// </summary>
        public string Title { get; set; }
        /// <summary>
        /// Configuration of the filter
        /// </summary>
        public object Configuration { get; set; }
        /// <summary>
        /// clear defult values and use those values comming from request
        /// </summary>
        public object ClearDefaultValue { get; set; }
        /// <summary>
        /// Check if fields is manditory or not
        /// </summary>
        public bool? IsMandatory { get; set; }
        /// <summary>
        /// Arabic Title of the filter
        /// </summary>
        public string TitleAr { get; set; }
    }
}
