/*
 * Suggested column for a stream table, giving its name, its data type and the stream column type
 * it takes.
 */
using Dashboard.UiComponents.Dtos.Enums;

namespace Dashboard.UiComponents.Dtos.DynamicStream;

public class TableColumnSuggestionDto
{
    public string ColumnName { get; set; }
    public ColumnTypeEnumDto ColumnDataType { get; set; }
    public DynamicStreamColumnTypeEnumDto StreamColumnType { get; set; }
}
