/*
 * Renders one HTML date input bound two-way to a nullable DateTime. SelectedDate holds the value
 * and raises SelectedDateChanged when it changes. SelectedDateString converts between that value
 * and the input's text, using Format when one is given. BuildRenderTree writes that text into the
 * input and sends the browser's change event to OnDateChanged, which parses the text back,
 * notifies OnChangedEvt and re-renders.
 */
using System.Globalization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;

namespace Dashboard.UiComponents.Components.InputCopmonents
{
    public class DateComponent : ComponentBase
    {
        [Inject] private IJSRuntime _js { get; set; }

        private ElementReference datePicker;

        private DateTime? _selectedDate;

        [Parameter]
        public DateTime? SelectedDate
        {
            get => _selectedDate;
            set
            {
                // The value is compared first, so a parent that binds the same date again on each
                // render raises no callback, and a two-way binding does not loop.
                if (_selectedDate != value)
                {
                    _selectedDate = value;
                    SelectedDateChanged.InvokeAsync(value);
                }
            }
        }

        [Parameter] public string CSS { get; set; } = "form-control";
        [Parameter] public string Min { get; set; }
        [Parameter] public string DateTimeType { get; set; } = "date";
        [Parameter] public string Format { get; set; }
        [Parameter] public bool IsDisabled { get; set; }

        [Parameter] public EventCallback<ChangeEventArgs> OnChangedEvt { get; set; }
        [Parameter] public EventCallback<DateTime?> SelectedDateChanged { get; set; }

        private string SelectedDateString
        {
            // With no Format, the value is written as zero-padded year-month-day, the form a
            // type="date" input accepts, in the invariant (Gregorian) culture whatever the current
            // one. A null date gives an empty string, which clears the input.
            get => SelectedDate?.ToString(string.IsNullOrEmpty(Format) ? "yyyy-MM-dd" : Format, CultureInfo.InvariantCulture) ?? string.Empty;
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    SelectedDate = null;
                }
                else if (string.IsNullOrEmpty(Format))
                {
                    // The input's year-month-day text is read with the invariant (Gregorian)
                    // culture; DateTime.Parse throws FormatException on text it cannot read.
                    SelectedDate = DateTime.Parse(value, CultureInfo.InvariantCulture);
                }
                else
                {
                    DateTime parsedDate;
                    // With a Format, text that does not match it leaves parsedDate at DateTime's
                    // default (0001-01-01 00:00:00). SelectedDate then gets that value, not null.
                    DateTime.TryParseExact(value, Format, CultureInfo.InvariantCulture, DateTimeStyles.None, out parsedDate);
                    SelectedDate = parsedDate;
                }
            }
        }
        private async Task OnDateChanged(ChangeEventArgs e)
        {
            // The order matters: the setter updates SelectedDate and raises SelectedDateChanged
            // before OnChangedEvt fires, so a handler of that event already sees the new date.
            SelectedDateString = e.Value.ToString();
            await OnChangedEvt.InvokeAsync(e);
            StateHasChanged();
        }

        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "input");
            __builder.AddAttribute(1, "class", CSS);
            __builder.AddAttribute(2, "type", DateTimeType);
            __builder.AddAttribute(3, "value", SelectedDateString);
            __builder.AddAttribute(4, "min", Min);
            // Blazor leaves out a boolean attribute that is false and any attribute that is null,
            // so by default the input is enabled and has no min.
            __builder.AddAttribute(5, "disabled", IsDisabled);
            __builder.AddAttribute(6, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, OnDateChanged));
            __builder.AddElementReferenceCapture(7, __value => datePicker = __value);
            __builder.CloseElement();
        }
    }
}
