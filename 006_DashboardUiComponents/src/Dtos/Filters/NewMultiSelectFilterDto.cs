/*
 * Multi-select filter definition that pairs required source id and value columns with target id
 * and value columns, along with the target columns' types and the selectable values.
 */
using Dashboard.UiComponents.Dtos.Enums;
using System.Collections.Generic;

namespace Dashboard.UiComponents.Dtos.Filters;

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
