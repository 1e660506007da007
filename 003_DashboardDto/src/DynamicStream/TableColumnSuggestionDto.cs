/*
 * Pairs a column name with a data type and a stream column type.
 */
using Dashboard.Dto.Enums;


namespace Dashboard.Dto.DynamicStream
{
    public class TableColumnSuggestionDto
    {
        public string ColumnName { get; set; }
        public ColumnTypeEnumDto ColumnDataType { get; set; }
        public DynamicStreamColumnTypeEnumDto StreamColumnType { get; set; }
    }
}
