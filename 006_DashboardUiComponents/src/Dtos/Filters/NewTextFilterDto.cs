/*
 * Text filter definition on a required column, with that column's type.
 */
using Dashboard.UiComponents.Dtos.Enums;

namespace Dashboard.UiComponents.Dtos.Filters;

public class NewTextFilterDto : NewFilterBaseDto
{
    public required string ColumnName { get; set; }
    public ColumnTypeEnumDto ColumnType { get; set; }
}
