/*
 * Holds one optional date for a dashboard filter. LoadFilterData fills it from three sources in
 * rising priority: the filter's configuration, its stored values, then a drill-down entry.
 * GetFilterValue turns the date into a dd-MMM-yyyy string for the request, and SetSavedFilter
 * reads that same format back. SetSavedFilter and ClearFilterValue re-render the component after
 * changing the date.
 */
using Dashboard.Dto;
using Dashboard.Dto.Controls;
using Dashboard.Dto.Enums;
using Dashboard.Dto.Filters;
using Dashboard.Dto.Localization;
using Dashboard.UiComponents.Components.BaseComponents;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Newtonsoft.Json;
using System.Globalization;

namespace Dashboard.UiComponents.Components.Filters
{
    public partial class DateFilter : BaseFilter
    {
        [Inject]
        IStringLocalizer<DashboardResource> Loc { get; set; }
        [Inject]
        IJSRuntime _js { get; set; }

        /// <summary>
        /// Null means no date is chosen, and GetFilterValue then returns null so nothing is sent.
        /// </summary>
        private DateTime? filterDate { get; set; }
        /// <summary>
        /// Starts as an empty list so the FirstOrDefault lookup in LoadFilterData has a list to
        /// search even when no parent cascades drill-down values.
        /// </summary>
        [CascadingParameter]
        public List<DrillDownControlItemFilterValue> DrillDownValues { get; set; } = new List<DrillDownControlItemFilterValue>();
        private bool isLoading = true;

        private GetFilterDtoUI filter { get; set; } = new GetFilterDtoUI();

        public override async Task LoadFilterData(GetFilterDtoUI filterDtoUI)
        {
            filter = filterDtoUI;
            if (filter != null)
            {
                // Serializing and deserializing Configuration reads whatever object it holds as a
                // FilterConfiguration.
                var deserializeObject = JsonConvert.DeserializeObject<FilterConfiguration>(JsonConvert.SerializeObject(filter.Configuration));
                if (deserializeObject != null && deserializeObject.Values != null)
                {
                    // Configured values are re-serialized and read as a single DateTime. Whenever
                    // the configuration carries values, this branch wins over filter.Values.
                    var serializeObject = JsonConvert.SerializeObject(deserializeObject.Values);
                    // Parse value from the filter values
                    filterDate = JsonConvert.DeserializeObject<DateTime>(serializeObject);
                }
                else if (filter?.Values != null && filter.Values.Any())
                {
                    // Falls back to the first cell of the first value row, parsed with invariant
                    // culture. An empty cell leaves the date null.
                    filterDate = filter?.Values != null && filter.Values.Count > 0 && !string.IsNullOrEmpty(filter.Values[0][0].ToString()) ? DateTime.Parse(filter.Values[0][0].ToString(), CultureInfo.InvariantCulture) : null;
                }
            }
            // A drill-down entry whose id, as a string, equals FilterId overrides any date set
            // above.
            var drillDownValue = DrillDownValues.FirstOrDefault(drill => drill.id.ToString() == FilterId);
            if (drillDownValue != null)
            {
                // Drill-down values must be exactly yyyy-MM-dd, or ParseExact throws a
                // FormatException.
                filterDate = DateTime.ParseExact(drillDownValue.value, "yyyy-MM-dd", CultureInfo.InvariantCulture); // convert in date format
            }
            isLoading = false;
        }

        //Function to Send Filter value based on the Filter Type
        public override FilterValueDto GetFilterValue()
        {
            if (filterDate == null)
            {
                return null;
            }
            // en-US gives English month abbreviations regardless of the current culture, which
            // matches the invariant-culture parse in SetSavedFilter.
            var cultureInfo = new CultureInfo("en-US");
            FilterValueDto filterValueDto = new()
            {
                Id = filter.ID,
                Type = filter.Type,
                Values = new string[] { filterDate.Value.ToString("dd-MMM-yyyy", cultureInfo) },
                SelectKeyValue = new() // Send empty DrillDown Value on API
            };
            return filterValueDto;
        }


        //Function to Set Saved Filter from the Filter Type
        public override void SetSavedFilter(FilterValueDto filter)
        {
            // Expects the first value in the dd-MMM-yyyy form that GetFilterValue produces.
            filterDate = DateTime.ParseExact(filter.Values[0], "dd-MMM-yyyy", CultureInfo.InvariantCulture);
            StateHasChanged();
        }
        public override void ClearFilterValue()
        {
            filterDate = null;
            StateHasChanged();
        }
    }
}
