/*
 * Renders a labelled date picker for one stream filter and turns the chosen date into a
 * `FilterValueDto`. The parent's `filterDate` seeds `selectedDate` once. After that, only the
 * picker's change callback updates `selectedDate`. `GetFilterValue` reads `selectedDate` to build
 * the result, or returns null when no date is chosen.
 */
using Dashboard.Dto.Filters;
using Dashboard.UiComponents.Components.BaseComponents;
using Dashboard.UiComponents.Components.InputCopmonents;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System;
using System.Globalization;

namespace Dashboard.UiComponents.Components.Stream.StreamAnalysis.StreamBasicFilters
{
    public class StreamDateFilterPartial : StreamBaseFilter
    {
        private bool isLoading = true;

        [Parameter]
        public NewDateFilterDto StreamFilter { get; set; }

        /// <summary>
        /// Cleared after the first seeding so that later parameter passes from the parent do not
        /// overwrite a date the user has picked.
        /// </summary>
        private bool IsFirstLoading = true;

        [Parameter]
        public DateTime? filterDate { get; set; }
        public DateTime? selectedDate { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (StreamFilter is not null)
            {
                builder.OpenElement(0, "label");
                builder.AddContent(1, StreamFilter.LocalizedName);
                builder.CloseElement();
                builder.AddMarkupContent(2, "\n    ");
                builder.OpenComponent<DateComponent>(3);
                builder.AddComponentParameter(4, "CSS", "form-control");
                builder.AddComponentParameter(5, "DateTimeType", "date");
                builder.AddComponentParameter(6, "SelectedDate", selectedDate);
                // Writes the picked date, or null if the picker is cleared, straight into
                // `selectedDate`, which is what `GetFilterValue` later reads.
                builder.AddComponentParameter(7, "SelectedDateChanged",
                    EventCallback.Factory.Create<DateTime?>(this, value => { selectedDate = value; }));
                builder.CloseComponent();
            }
        }

        protected override void OnParametersSet()
        {
            // A null `filterDate` leaves the flag set, so a later pass that brings a date can
            // still seed the picker.
            if (filterDate != null && IsFirstLoading)
            {
                selectedDate = filterDate;
                IsFirstLoading = false;
            }

            base.OnParametersSet();
        }

        public override FilterValueDto GetFilterValue()
        {
            if (!selectedDate.HasValue)
            {
                return null;
            }

            // Uses the en-US culture so the month is always an English three-letter abbreviation:
            // a two-digit day, month and four-digit year joined by dashes, whatever the current
            // culture is.
            var x = selectedDate.Value.ToString("dd-MMM-yyyy", new CultureInfo("en-US"));
            // A date filter sends its single value through `Values` and leaves `SelectKeyValue` as
            // an empty list.
            var response = new FilterValueDto
            {
                Id = StreamFilter.Id,
                Type = (FilterTypeEnumDto)StreamFilter.FilterType,
                Values = new[] { x },
                SelectKeyValue = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>>()
            };
            return response;
        }

    }
}
