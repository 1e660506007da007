// Stand-in for the paid Syncfusion controls, which are not served here.
using Microsoft.AspNetCore.Components;

namespace Syncfusion.Blazor.DropDowns;

/// <summary>
/// ItemTemplate renders each item in place of its text; NoRecordsTemplate shows when there are
/// no items.
/// </summary>
public class MultiSelectTemplates<TItem> : ComponentBase
{
    [Parameter] public RenderFragment<TItem> ItemTemplate { get; set; }
    [Parameter] public RenderFragment NoRecordsTemplate { get; set; }

    [CascadingParameter] private IDropDownTemplatesHost<TItem> Host { get; set; }

    protected override void OnParametersSet()
    {
        Host?.SetTemplates(ItemTemplate, NoRecordsTemplate);
    }
}
