// Stand-in for the paid Syncfusion controls, which are not served here.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Syncfusion.Blazor.DropDowns;

/// <summary>
/// A plain select over DataSource. Picking an item raises the ValueChange of the
/// DropDownListEvents tag in ChildContent, with the item as the value.
/// </summary>
public class SfDropDownList<TValue, TItem> : ComponentBase, IDropDownFieldsHost, IDropDownTemplatesHost<TItem>
{
    /// <summary>
    /// Draws a native select, plus a search box when AllowFiltering is set, where the real control
    /// draws its own popup list; unlike it, this stub takes no Value parameter.
    /// </summary>
    [Parameter] public string Width { get; set; }
    [Parameter] public IEnumerable<TItem> DataSource { get; set; }
    [Parameter] public bool AllowFiltering { get; set; }
    [Parameter] public string Placeholder { get; set; }
    [Parameter] public RenderFragment ChildContent { get; set; }

    internal EventCallback<ChangeEventArgs<TValue, TItem>> ValueChangeEvent { get; set; }

    private string textField;
    private RenderFragment noRecordsTemplate;
    private string filterText = "";
    private TItem selected;
    private bool hasSelection;

    /// <summary>
    /// Renders the list again after its DataSource was changed in place; a selected item no
    /// longer in it is dropped.
    /// </summary>
    public Task RefreshDataAsync()
    {
        if (hasSelection && !Items().Contains(selected))
        {
            selected = default;
            hasSelection = false;
        }
        return InvokeAsync(StateHasChanged);
    }

    void IDropDownFieldsHost.SetFields(string text, string value)
    {
        if (textField != text)
        {
            textField = text;
            StateHasChanged();
        }
    }

    /// <summary>
    /// Ignores the item template, so items show only their text; the real control renders
    /// ItemTemplate.
    /// </summary>
    void IDropDownTemplatesHost<TItem>.SetTemplates(RenderFragment<TItem> itemTemplate, RenderFragment noRecords)
    {
        if (noRecordsTemplate != noRecords)
        {
            noRecordsTemplate = noRecords;
            StateHasChanged();
        }
    }

    private List<TItem> Items()
    {
        return DataSource?.ToList() ?? new List<TItem>();
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<CascadingValue<SfDropDownList<TValue, TItem>>>(0);
        builder.AddComponentParameter(1, "Value", this);
        builder.AddComponentParameter(2, "IsFixed", true);
        builder.AddComponentParameter(3, "ChildContent", ChildContent);
        builder.CloseComponent();

        List<TItem> items = Items();
        builder.OpenElement(4, "span");
        builder.AddAttribute(5, "class", "e-ddl");
        builder.AddAttribute(6, "style", string.IsNullOrEmpty(Width) ? null : $"display:inline-block;width:{Width}");
        if (AllowFiltering)
        {
            builder.OpenElement(7, "input");
            builder.AddAttribute(8, "type", "search");
            builder.AddAttribute(9, "class", "e-input-filter");
            builder.AddAttribute(10, "value", filterText);
            builder.AddAttribute(11, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, args => filterText = args.Value?.ToString() ?? ""));
            builder.CloseElement();
        }
        builder.OpenElement(12, "select");
        builder.AddAttribute(13, "class", "e-dropdownlist");
        builder.AddAttribute(14, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, args => OnSelect(args, items)));
        builder.OpenElement(15, "option");
        builder.AddAttribute(16, "value", "");
        builder.AddAttribute(17, "hidden", true);
        builder.AddAttribute(18, "selected", !hasSelection);
        builder.AddContent(19, Placeholder);
        builder.CloseElement();
        for (int i = 0; i < items.Count; i++)
        {
            string text = DropDownField.Text(items[i], textField);
            bool isSelected = hasSelection && EqualityComparer<TItem>.Default.Equals(items[i], selected);
            if (!isSelected && filterText.Length > 0 && !text.Contains(filterText, StringComparison.CurrentCultureIgnoreCase))
            {
                continue;
            }
            builder.OpenElement(20, "option");
            builder.AddAttribute(21, "value", i.ToString());
            builder.AddAttribute(22, "selected", isSelected);
            builder.AddContent(23, text);
            builder.CloseElement();
        }
        builder.CloseElement();
        if (items.Count == 0 && noRecordsTemplate != null)
        {
            builder.AddContent(24, noRecordsTemplate);
        }
        builder.CloseElement();
    }

    private async Task OnSelect(ChangeEventArgs args, List<TItem> items)
    {
        if (!int.TryParse(args.Value?.ToString(), out int index) || index < 0 || index >= items.Count)
        {
            return;
        }
        selected = items[index];
        hasSelection = true;
        // Passes the item itself when it is a TValue, else default, and ignores the Value field
        // given through SetFields, which the real control uses for the value.
        TValue value = selected is TValue asValue ? asValue : default;
        await ValueChangeEvent.InvokeAsync(new ChangeEventArgs<TValue, TItem> { Value = value });
    }
}
