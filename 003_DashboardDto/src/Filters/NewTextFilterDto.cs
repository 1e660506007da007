/*
 * Defines a text filter on a required column name, along with its column type.
 */
using Dashboard.Dto.Enums;


namespace Dashboard.Dto.Filters
{
    public class NewTextFilterDto : NewFilterBaseDto
    {
        public required string ColumnName { get; set; }
        public ColumnTypeEnumDto ColumnType { get; set; }
    }

}
