// Stand-in for the paid Syncfusion controls, which are not served here.
using Microsoft.AspNetCore.Components;

namespace Syncfusion.Blazor.DropDowns;

/// <summary>
/// Names the item property the drop-down list shows as each option's text.
/// </summary>
public class DropDownListFieldSettings : ComponentBase
{
    [Parameter] public string Text { get; set; }

    [CascadingParameter] private IDropDownFieldsHost Host { get; set; }

    protected override void OnParametersSet()
    {
        Host?.SetFields(Text, null);
    }
}
