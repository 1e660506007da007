// Stand-in for the paid Syncfusion controls, which are not served here.
using System.Collections;
using System.ComponentModel;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web.Virtualization;

namespace Syncfusion.Blazor.DropDowns;

/// <summary>
/// A plain list of DataSource items with a check box each. TValue is the bound list (List&lt;T&gt;):
/// ticking an item adds its value (the MultiSelectFieldSettings Value property, or the item
/// itself) and unticking removes it; each change hands a new list to ValueChanged.
/// </summary>
public class SfMultiSelect<TValue, TItem> : ComponentBase, IDropDownFieldsHost, IDropDownTemplatesHost<TItem>
{
    /// <summary>
    /// Shows every item at all times in a scrolling list, where the real control lists them in a
    /// popup; here Mode only decides whether the check boxes are hidden.
    /// </summary>
    [Parameter] public string Placeholder { get; set; }
    [Parameter] public VisualMode Mode { get; set; }
    [Parameter] public bool EnableVirtualization { get; set; }
    [Parameter] public TValue Value { get; set; }
    [Parameter] public EventCallback<TValue> ValueChanged { get; set; }
    [Parameter] public Expression<Func<TValue>> ValueExpression { get; set; }
    [Parameter] public IEnumerable<TItem> DataSource { get; set; }
    [Parameter] public RenderFragment ChildContent { get; set; }
    [Parameter] public bool Enabled { get; set; } = true;
    [Parameter] public string CssClass { get; set; }
    [Parameter] public bool ShowDropDownIcon { get; set; }

    [CascadingParameter] private EditContext EditContext { get; set; }

    private string textField;
    private string valueField;
    private RenderFragment<TItem> itemTemplate;
    private RenderFragment noRecordsTemplate;
    private List<object> current = new();

    void IDropDownFieldsHost.SetFields(string text, string value)
    {
        if (textField != text || valueField != value)
        {
            textField = text;
            valueField = value;
            StateHasChanged();
        }
    }

    void IDropDownTemplatesHost<TItem>.SetTemplates(RenderFragment<TItem> item, RenderFragment noRecords)
    {
        if (itemTemplate != item || noRecordsTemplate != noRecords)
        {
            itemTemplate = item;
            noRecordsTemplate = noRecords;
            StateHasChanged();
        }
    }

    protected override void OnParametersSet()
    {
        current = Value is IEnumerable values ? values.Cast<object>().ToList() : new List<object>();
    }

    /// <summary>
    /// What identifies an item or a bound value: the Value field when one is named, else the
    /// Text field, else the object itself.
    /// </summary>
    private object Key(object itemOrValue, bool isItem)
    {
        if (!string.IsNullOrEmpty(valueField))
        {
            return isItem ? DropDownField.Read(itemOrValue, valueField) : itemOrValue;
        }
        return string.IsNullOrEmpty(textField) ? itemOrValue : DropDownField.Read(itemOrValue, textField);
    }

    private bool IsSelected(TItem item)
    {
        object key = Key(item, true);
        return current.Any(value => Equals(Key(value, false), key));
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<CascadingValue<SfMultiSelect<TValue, TItem>>>(0);
        builder.AddComponentParameter(1, "Value", this);
        builder.AddComponentParameter(2, "IsFixed", true);
        builder.AddComponentParameter(3, "ChildContent", ChildContent);
        builder.CloseComponent();

        List<TItem> items = DataSource?.ToList() ?? new List<TItem>();
        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "class", ("e-multiselect " + CssClass).Trim());
        builder.OpenElement(6, "div");
        builder.AddAttribute(7, "class", "e-multi-header");
        List<string> chosen = items.Where(IsSelected).Select(x => DropDownField.Text(x, textField)).ToList();
        builder.AddContent(8, chosen.Count > 0 ? string.Join(", ", chosen) : Placeholder);
        if (ShowDropDownIcon)
        {
            builder.AddMarkupContent(9, " <span class=\"e-ddl-icon\">&#9662;</span>");
        }
        builder.CloseElement();
        builder.OpenElement(10, "div");
        builder.AddAttribute(11, "class", "e-multi-list");
        builder.AddAttribute(12, "style", "max-height:15em;overflow-y:auto");
        if (items.Count == 0)
        {
            if (noRecordsTemplate != null)
            {
                builder.AddContent(13, noRecordsTemplate);
            }
        }
        else if (EnableVirtualization)
        {
            builder.OpenComponent<Virtualize<TItem>>(14);
            builder.AddComponentParameter(15, "Items", items);
            builder.AddComponentParameter(16, "ChildContent", (RenderFragment<TItem>)(item => itemBuilder => BuildItem(itemBuilder, item)));
            builder.CloseComponent();
        }
        else
        {
            foreach (TItem item in items)
            {
                BuildItem(builder, item);
            }
        }
        builder.CloseElement();
        builder.CloseElement();
    }

    private void BuildItem(RenderTreeBuilder builder, TItem item)
    {
        bool isSelected = IsSelected(item);
        builder.OpenRegion(20);
        builder.OpenElement(0, "label");
        builder.AddAttribute(1, "class", isSelected ? "e-list-item e-active" : "e-list-item");
        builder.AddAttribute(2, "style", "display:block");
        builder.OpenElement(3, "input");
        builder.AddAttribute(4, "type", "checkbox");
        builder.AddAttribute(5, "hidden", Mode != VisualMode.CheckBox);
        builder.AddAttribute(6, "checked", isSelected);
        builder.AddAttribute(7, "disabled", !Enabled);
        builder.AddAttribute(8, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, () => Toggle(item)));
        builder.CloseElement();
        if (itemTemplate != null)
        {
            builder.AddContent(9, itemTemplate(item));
        }
        else
        {
            builder.AddContent(10, " " + DropDownField.Text(item, textField));
        }
        builder.CloseElement();
        builder.CloseRegion();
    }

    private async Task Toggle(TItem item)
    {
        object key = Key(item, true);
        List<object> next = current.Where(value => !Equals(Key(value, false), key)).ToList();
        if (next.Count == current.Count)
        {
            next.Add(string.IsNullOrEmpty(valueField) ? item : DropDownField.Read(item, valueField));
        }
        current = next;

        Type listType = typeof(TValue).IsInterface || typeof(TValue).IsAbstract
            ? typeof(List<>).MakeGenericType(ElementType())
            : typeof(TValue);
        IList list = (IList)Activator.CreateInstance(listType);
        foreach (object value in next)
        {
            list.Add(ToElement(value));
        }
        await ValueChanged.InvokeAsync((TValue)list);
        if (EditContext != null && ValueExpression != null)
        {
            EditContext.NotifyFieldChanged(FieldIdentifier.Create(ValueExpression));
        }
    }

    private static Type ElementType()
    {
        Type enumerable = typeof(TValue).IsGenericType && typeof(TValue).GetGenericTypeDefinition() == typeof(IEnumerable<>)
            ? typeof(TValue)
            : typeof(TValue).GetInterfaces().First(x => x.IsGenericType && x.GetGenericTypeDefinition() == typeof(IEnumerable<>));
        return enumerable.GetGenericArguments()[0];
    }

    private static object ToElement(object value)
    {
        Type elementType = ElementType();
        if (value == null || elementType.IsInstanceOfType(value))
        {
            return value;
        }
        return TypeDescriptor.GetConverter(elementType).ConvertFrom(null, System.Globalization.CultureInfo.InvariantCulture, value.ToString());
    }
}
