/*
 * Defines a multi-select filter by its source and target column ids and values, all four required
 * at creation, with the target column types and a list of options.
 */
using Dashboard.Dto.Enums;

using System.Collections.Generic;

namespace Dashboard.Dto.Filters
{
    public class NewMultiSelectFilterDto : NewFilterBaseDto
    {
        public required string SourceColumnId { get; set; }
        public required string SourceColumnValue { get; set; }
        public required string TargetColumnId { get; set; }
        public required string TargetColumnValue { get; set; }
        public ColumnTypeEnumDto IdTargetColumnType { get; set; }
        public ColumnTypeEnumDto ValueTargetColumnType { get; set; }
        public List<SelectListDto> Values { get; set; }
    }

    /// <summary>
    /// One option of a multi-select filter: an id, a shown value and a color.
    /// </summary>
    public class SelectListDto
    {
        public string Id { get; set; }
        public string Value { get; set; }
        public string Color { get; set; }
    }
}
