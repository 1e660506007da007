/*
 * Describes one stream column with bilingual display names, its type, an optional description
 * column and nested drill-down columns; DisplayName picks the name by the current culture.
 */
using Dashboard.UiComponents.Dtos.Enums;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Dashboard.UiComponents.Dtos.DynamicStream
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

        public override string ToString()
        {
            // Joins ColumnName and DescriptionColumnName with an underscore, so "Region" and
            // "RegionName" give "Region_RegionName"; a null description leaves a trailing
            // underscore.
            return ColumnName + "_" + DescriptionColumnName;
        }
    }
}
