/*
 * Loader kinds numbered implicitly by position from zero, so Filter is 0 and Small is 16.
 * Reordering the members renumbers them.
 */
namespace Dashboard.Dto.Enums;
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
    StreamSuggestions,
    CardLoader,
    CardBodyLoader,
    FilterColumnLoader,
    FilterInputLoader,
    FilterRowLoader,
    Default,
    Spinner,
    Small
}
