/*
 * Filter kinds one to nine. NewFilterEnumDto takes its values from NewText, NewDate and NewMulti.
 */
namespace Dashboard.Dto.Filters;
public enum FilterTypeEnumDto
{
    Date = 1,
    Text = 2,
    Multi = 3,
    Select = 4,
    Drill = 5,
    MultiHavingRange = 6,
    NewText = 7,
    NewDate = 8,
    NewMulti = 9
}
