/*
 * Date filter definition on a required column, with a condition, a date type and an optional
 * default number of days to subtract.
 */
using Dashboard.UiComponents.Dtos.Enums;

namespace Dashboard.UiComponents.Dtos.Filters;

public class NewDateFilterDto : NewFilterBaseDto
{
    public required string ColumnName { get; set; }
    public DateFilterConditionEnumDto DateFilterCondition { get; set; }
    public DateFilterTypeEnumDto DateFilterType { get; set; }
    public int? DefaultSubtractDays { get; set; }
}
