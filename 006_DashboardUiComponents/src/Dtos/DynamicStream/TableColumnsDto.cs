/*
 * One header column of an uploaded file with its chosen type, name, date-time format and include
 * flag.
 */
using Dashboard.UiComponents.Dtos.Enums;

namespace Dashboard.UiComponents.Dtos.DynamicStream;

public class TableColumnsDto
{
    public ColumnTypeEnumDto ColumnType { get; set; }
    public string ColumnName { get; set; }
    public string DateTimeFormat { get; set; }
    public bool IncludeColumn { get; set; }
}
