// Stand-in for the paid Syncfusion controls, which are not served here.
using Microsoft.AspNetCore.Components;

namespace Syncfusion.Blazor.DropDowns;

/// <summary>
/// Names the item properties the multi-select uses: Value goes into the bound list (the whole
/// item when unset), Text is shown.
/// </summary>
public class MultiSelectFieldSettings : ComponentBase
{
    [Parameter] public string Value { get; set; }
    [Parameter] public string Text { get; set; }

    [CascadingParameter] private IDropDownFieldsHost Host { get; set; }

    protected override void OnParametersSet()
    {
        Host?.SetFields(Text, Value);
    }
}
