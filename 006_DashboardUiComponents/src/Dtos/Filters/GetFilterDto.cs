using System;
using System.Collections.Generic;

namespace Dashboard.UiComponents.Dtos.Filters
{
    /// <summary>
    /// Untyped filter shape. Type is a plain int here, while GetFilterDtoUI uses the enum.
    /// </summary>
    public class GetFilterDto
    {
        public Guid ID { get; set; }
        /// <summary>
        /// Type of the filter
        /// </summary>
        public int Type { get; set; }
        /// <summary>
        /// All Possible values for Multi-select filter
        /// </summary>
        public object Values { get; set; }
        /// <summary>
        /// Defalut values for Multi-select filter
        /// </summary>
        public List<string> DefalutValues { get; set; }
        /// <summary>
        /// Untyped and separate from DefalutValues. Nothing here keeps the two in step.
        /// </summary>
        public object DefalutValues2 { get; set; }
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
