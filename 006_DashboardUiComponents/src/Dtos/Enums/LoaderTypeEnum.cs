/*
 * Values are implicit and start at 0, so reordering or inserting members changes them.
 */
namespace Dashboard.UiComponents.Dtos.Enums
{
    public enum LoaderTypeEnum
    {
        Filter,
        SavedFilter,
        AdvancedFilter,
        Widget,
        Chart,
        Component,
        Text,
        StreamBasicFilter,
        StreamSuggestions
    }
}
