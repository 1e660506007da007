using Microsoft.AspNetCore.Components;
using System.Text.Json;

namespace Dashboard.UiComponents.Components.InputCopmonents
{
    public partial class SelectComponent<TItem, TValue> : ComponentBase
    {
        // Get or set the element id
        [Parameter] public string Id { get; set; } = "";
        /// <summary>
        /// When true, the "mud-select-sm" class is put before CssItem on the select.
        /// </summary>
        [Parameter] public bool IsSmall { get; set; }
        
        // Get or set type CSS classes
        [Parameter] public string CssItem { get; set; } = string.Empty;

        // Get or set type full with component.
        [Parameter] public bool fullWidth { get; set; }

        [Parameter] public string BackGroundColor { get; set; }
        // Get or set type placeholder text
        [Parameter] public string Placeholder { get; set; } = "Select an item";

        // Get or set type allow filter in select box
        [Parameter] public bool? AllowFilter { get; set; } = false;

        // Get or set the data source for the select items
        [Parameter] public List<TItem> DataSource { get; set; }

        // Get or set the selected value
        [Parameter] public TValue SelectedValue { get; set; }

        // Get or set the event callback when the selected value changes
        [Parameter] public EventCallback<TValue> SelectedValueChanged { get; set; }

        // Get or set the function to extract the ID from data source item
        [Parameter] public Func<TItem, TValue> IdSelector { get; set; }

        // Get or set the function to extract the text from data source item
        [Parameter] public Func<TItem, string> TextSelector { get; set; }

        // Method to handle the selected item change event
        private async Task HandleSelectedValuesChanged(TValue values)
        {
            // The new value is stored locally first so the select keeps showing it even when the
            // parent does not bind SelectedValue back.
            SelectedValue = values;
            // The parent is notified before the re-render, so any state it changes in the callback
            // is included in that render.
            await SelectedValueChanged.InvokeAsync(SelectedValue);
            StateHasChanged();
        }

        // Converter
        // Get or set the function to convert a value to text
        [Parameter] public Func<TValue, string>? Converter { get; set; }


    }
}
