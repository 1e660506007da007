// Stand-in for the paid Syncfusion controls, which are not served here.
using System.Globalization;
using Microsoft.AspNetCore.Components;

namespace Syncfusion.Blazor.DropDowns;

/// <summary>
/// What a field-settings tag passes up to the list it sits in.
/// </summary>
internal interface IDropDownFieldsHost
{
    void SetFields(string text, string value);
}

/// <summary>
/// What a templates tag passes up to the list it sits in.
/// </summary>
internal interface IDropDownTemplatesHost<TItem>
{
    void SetTemplates(RenderFragment<TItem> itemTemplate, RenderFragment noRecordsTemplate);
}

internal static class DropDownField
{
    /// <summary>
    /// The named property of the item, or the item itself when no field is named.
    /// </summary>
    public static object Read(object item, string field)
    {
        if (item == null || string.IsNullOrEmpty(field))
        {
            return item;
        }
        return item.GetType().GetProperty(field)?.GetValue(item);
    }

    public static string Text(object item, string field)
    {
        return Convert.ToString(Read(item, field), CultureInfo.CurrentCulture) ?? "";
    }
}
