/*
 * Describes one stream column with English and Arabic display names, a column name and type, an
 * optional description column, and nested drill-down columns of the same type. Validation rejects
 * both display names and ColumnName when they are null or empty.
 */
using Dashboard.Dto.Enums;
using System.Collections.Generic;

using System;
using System.ComponentModel.DataAnnotations;
using Dashboard.Dto.Localization;

namespace Dashboard.Dto.DynamicStream
{
    public class ColumnFieldDto
    {
        public Guid Id { get; set; }
        public string DisplayName => CultureHelper.GetCurrentLanguageString(DisplayNameAr, DisplayNameEn);
        [Required(AllowEmptyStrings = false)]
        public string DisplayNameAr { get; set; }
        [Required(AllowEmptyStrings = false)]
        public string DisplayNameEn { get; set; }
        [Required(AllowEmptyStrings = false)]
        public string ColumnName { get; set; }
        public ColumnTypeEnumDto ColumnType { get; set; }
        public string DescriptionColumnName { get; set; }
        public ColumnTypeEnumDto? DescriptionColumnType { get; set; }
        public List<ColumnFieldDto> DrilldownColumns { get; set; }

        /// <summary>
        /// Joins the two names with an underscore; for ColumnName "city" and a null
        /// DescriptionColumnName this gives "city_".
        /// </summary>
        public override string ToString()
        {
            return $"{ColumnName}_{DescriptionColumnName}";
        }
    }
}
