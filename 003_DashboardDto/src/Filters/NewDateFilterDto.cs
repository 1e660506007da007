/*
 * Defines a date filter on a required column; both enum properties start at their zero value, and
 * DefaultSubtractDays is optional.
 */
using Dashboard.Dto.Enums;


namespace Dashboard.Dto.Filters
{
    public class NewDateFilterDto : NewFilterBaseDto
    {
        public required string ColumnName { get; set; }
        public DateFilterConditionEnumDto DateFilterCondition { get; set; } = default;
        public DateFilterTypeEnumDto DateFilterType { get; set; } = default;
        public int? DefaultSubtractDays { get; set; }
    }

}
