/*
 * Lists filter kinds numbered 1 to 9; NewText, NewDate and NewMulti share 7 to 9 with
 * NewFilterEnumDto.
 */
namespace Dashboard.UiComponents.Dtos.Filters
{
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
}
