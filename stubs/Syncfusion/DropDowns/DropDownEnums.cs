// Stand-in for the paid Syncfusion controls, which are not served here.
namespace Syncfusion.Blazor.DropDowns;

/// <summary>
/// CheckBox shows a check box before each item of a multi-select.
/// </summary>
public enum VisualMode
{
    Default,
    CheckBox
}

/// <summary>
/// How typed filter text matches an item's text.
/// </summary>
public enum FilterType
{
    Contains
}
