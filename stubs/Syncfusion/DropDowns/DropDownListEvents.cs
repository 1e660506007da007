// Stand-in for the paid Syncfusion controls, which are not served here.
using Microsoft.AspNetCore.Components;

namespace Syncfusion.Blazor.DropDowns;

/// <summary>
/// ValueChange is raised when the user picks an item.
/// </summary>
public class DropDownListEvents<TValue, TItem> : ComponentBase
{
    [Parameter] public EventCallback<ChangeEventArgs<TValue, TItem>> ValueChange { get; set; }

    [CascadingParameter] private SfDropDownList<TValue, TItem> Parent { get; set; }

    protected override void OnParametersSet()
    {
        if (Parent != null)
        {
            Parent.ValueChangeEvent = ValueChange;
        }
    }
}

public class ChangeEventArgs<TValue, TItem>
{
    public TValue Value { get; set; }
}
