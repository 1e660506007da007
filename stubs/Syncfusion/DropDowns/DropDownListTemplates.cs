// Stand-in for the paid Syncfusion controls, which are not served here.
using Microsoft.AspNetCore.Components;

namespace Syncfusion.Blazor.DropDowns;

/// <summary>
/// NoRecordsTemplate shows when the drop-down list has no items.
/// </summary>
public class DropDownListTemplates<TItem> : ComponentBase
{
    [Parameter] public RenderFragment NoRecordsTemplate { get; set; }

    [CascadingParameter] private IDropDownTemplatesHost<TItem> Host { get; set; }

    protected override void OnParametersSet()
    {
        Host?.SetTemplates(null, NoRecordsTemplate);
    }
}
