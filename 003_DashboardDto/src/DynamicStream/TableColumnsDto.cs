/*
 * Describes one uploaded-file column, with an optional date format and an include flag.
 */
using Dashboard.Dto.Enums;


namespace Dashboard.Dto.DynamicStream
{
    public class TableColumnsDto
    {
        /// <summary>
        /// Starts as None, which the header check in CreateStreamFromFileUploadDto rejects until a
        /// type is set.
        /// </summary>
        public ColumnTypeEnumDto ColumnType { get; set; } = ColumnTypeEnumDto.None;
        public string ColumnName { get; set; }
        public string DateTimeFormat { get; set; }
        public bool IncludeColumn { get; set; }
    }
}
