/*
 * Keeps a free-text filter value that is seeded only from a drill-down entry whose id matches
 * FilterId. GetFilterValue wraps non-blank text into a FilterValueDto with an empty
 * SelectKeyValue, and SetSavedFilter restores the text from a saved value.
 */
using Dashboard.Dto.Controls;
using Dashboard.Dto.Filters;
using Dashboard.UiComponents.Components.BaseComponents;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;

namespace Dashboard.UiComponents.Components.Filters
{
    public partial class DrillFilter : BaseFilter
    {
        [Inject]
        IJSRuntime _js { get; set; }
        [CascadingParameter]
        public List<DrillDownControlItemFilterValue> DrillDownValues { get; set; } = new List<DrillDownControlItemFilterValue>();
        public string filtertxt { get; set; }
        private bool isLoading = true;
        public GetFilterDtoUI filter { get; set; } = new GetFilterDtoUI();
        public override async Task LoadFilterData(GetFilterDtoUI filterDtoUI)
        {
            filter = filterDtoUI;
            isLoading = false;
            // Only a drill-down entry sets the text here. Without a match, filtertxt keeps its
            // earlier value.
            var drillDownValue = DrillDownValues.FirstOrDefault(drill => drill.id.ToString() == FilterId);
            if (drillDownValue != null)
            {
                filtertxt = drillDownValue.value;
            }
        }

        //Function to Send Filter value based on the Filter Type
        public override FilterValueDto GetFilterValue()
        {
            // Null, empty or whitespace-only text yields null, so no value is sent.
            if (!string.IsNullOrWhiteSpace(filtertxt))
            {

                FilterValueDto filterValueDto = new()
                {
                    Id = filter.ID,
                    Type = filter.Type,
                    Values = new string[] { filtertxt },
                    SelectKeyValue = new() // Send empty DrillDown Value on dashboard configuration page
                };
                return filterValueDto;
            }
            return null;
        }


        //Function to Set Saved Filter from the Filter Type
        public override void SetSavedFilter(FilterValueDto filter)
        {
            // Takes the first saved value. Unlike DateFilter, it does not call StateHasChanged, so
            // the new text appears only on the next render.
            filtertxt = filter.Values[0];
        }
        public override void ClearFilterValue()
        {
        }
    }
}
