/*
 * Dashboard component kinds numbered 1 to 18 with no gaps; there is no zero member, so
 * default(ComponentTypeEnum) matches no name.
 */
namespace Dashboard.Domain.Models.Enums
{
    public enum ComponentTypeEnum
    {
        Chart = 1,
        Table = 2,
        ChartTable = 3,
        Count = 4,
        Trend = 5,
        Summery = 6,
        CountWithProgress = 7,
        Hidden = 8,
        HiddenAlarmIds = 9,
        DateComponent = 10,
        CountWithDate = 11,
        ListInfo = 12,
        Widget = 13,
        CountWithThreeNumbers = 14,
        RowHeader = 15,
        CountWithProgressAndThreeNumbers = 16,
        Empty = 17,
        MainWidget = 18

    }
}
