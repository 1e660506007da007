/*
 * Filter kinds 1 to 9 that key both filter resolver strategies; NewText, NewDate and NewMulti are
 * values separate from Text, Date and Multi.
 */
namespace Dashboard.Domain.Models.Enums
{
    public enum FilterTypeEnum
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
