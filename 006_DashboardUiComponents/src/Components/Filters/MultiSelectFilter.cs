/*
 * Renders a labelled multi-select list of filter options and tracks which option ids the user has
 * picked. The options come from LoadFilterData, which must run first: until it finishes, only a
 * loader is drawn. Options are read from the filter's Configuration.Values when present, otherwise
 * from filter.Values, each entry being a list of id, text and an optional color. Drill-down values
 * cascaded from a parent can preselect one option. GetFilterValue, SetSavedFilter and
 * ClearFilterValue then read, restore or reset the shared selectionIds list that the multi-select
 * component also writes through its change callback.
 */
using Dashboard.UiComponents.Components.BaseComponents;
using Dashboard.Dto.Controls;
using Dashboard.Dto.Enums;
using Dashboard.Dto.Filters;
using Dashboard.Dto.Localization;
using Dashboard.UiComponents.Components.InputCopmonents;
using Dashboard.UiComponents.Components.Loader;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Newtonsoft.Json;

namespace Dashboard.UiComponents.Components.Filters
{
    public class MultiSelectFilter : BaseFilter
    {
        [Inject]
        private IStringLocalizer<DashboardResource> Loc { get; set; }
        [Inject]
        private IJSRuntime _js { get; set; }
        /// <summary>
        /// Stays true until LoadFilterData finishes, so BuildRenderTree shows only the loader until
        /// the options are known.
        /// </summary>
        private bool isLoading = true;
        /// <summary>
        /// Holds option Ids, not display texts; the multi-select component replaces the whole list
        /// through SelectedValuesChanged.
        /// </summary>
        private List<string> selectionIds { get; set; } = new();
        private GetFilterDtoUI filter { get; set; } = new GetFilterDtoUI();
        private List<SelectListDto> fvalues { get; set; }
        [CascadingParameter]

        // Cascade parameter to get the selected Values of DrillDown controls
        public List<DrillDownControlItemFilterValue> DrillDownValues { get; set; } = new();
        public string selectedFilterID { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (isLoading)
            {
                builder.OpenComponent<LoaderComponent>(0);
                builder.AddComponentParameter(1, "LoaderType", LoaderTypeEnum.Default);
                builder.CloseComponent();
                return;
            }

            if (filter != null)
            {
                builder.OpenElement(2, "label");
                builder.AddContent(3, filter.LocalizedTitle);
                builder.CloseElement();

                builder.OpenComponent<MultiSelectComponent<SelectListDto, string>>(5);
                builder.AddComponentParameter(6, "SelectAll", true);
                builder.AddComponentParameter(7, "IdSelector", new Func<SelectListDto, string>(p => p.Id));
                builder.AddComponentParameter(8, "TextSelector", new Func<SelectListDto, string>(p => p.Value));
                builder.AddComponentParameter(9, "DataSource", fvalues);
                builder.AddComponentParameter(10, "SelectedValues", selectionIds);
                // Replaces the field with the component's list, so later reads in GetFilterValue
                // see the user's current choice.
                builder.AddComponentParameter(11, "SelectedValuesChanged", EventCallback.Factory.Create<List<string>>(this, (List<string> value) => { selectionIds = value; }));
                builder.CloseComponent();
            }
        }

        public override async Task LoadFilterData(GetFilterDtoUI filterDtoUI)
        {
            filter = filterDtoUI;

            if (filter != null)
            {

                // Round-trips Configuration through JSON so that whatever object type it holds is
                // read as a FilterConfiguration.
                var filterValue = JsonConvert.DeserializeObject<FilterConfiguration>(JsonConvert.SerializeObject(filter.Configuration));
                if (filterValue != null && filterValue.Values != null)
                {
                    // Each entry is read positionally: index 0 is the id, 1 the text and 2 an
                    // optional color, e.g. ["3","North","#f00"] becomes Id "3", Value "North",
                    // Color "#f00".
                    var selectedFilterValues = JsonConvert.DeserializeObject<List<List<object>>>(JsonConvert.SerializeObject(filterValue.Values));
                    fvalues = selectedFilterValues.Select(x => new SelectListDto()
                    {
                        Id = x[0].ToString(),
                        Value = x[1].ToString(),
                        Color = x.Count > 2 ? x[2].ToString() : null
                    }).ToList();
                }
                else
                {
                    try
                    {
                        // A null filter.Values leaves fvalues null; any exception while mapping
                        // entries is written to the console and leaves an empty option list
                        // instead.
                        fvalues = filter.Values != null ? filter.Values.Select(x => new SelectListDto()
                        {
                            Id = x[0]?.ToString() ?? "",
                            Value = x[1]?.ToString() ?? "",
                            Color = x.Count > 2 ? x[2].ToString() : null
                        }).ToList() : null;
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex);
                        fvalues = new List<SelectListDto>();
                    }
                }
            }

            // if the filter is drill down, preSelect drillDown Values
            var drillDownFilter = DrillDownValues.FirstOrDefault(drill => drill.id.ToString() == FilterId);
            if (drillDownFilter != null)
            {
                
                // The drilled value may match either an option's text or its id; only the first
                // matching option is preselected.
                var p = fvalues?.FirstOrDefault(x => x.Value == drillDownFilter.value || x.Id == drillDownFilter.value);
                if (p != null)
                {
                    selectionIds.Add(p.Id);
                }
            }
            isLoading = false;
        }

        public override FilterValueDto GetFilterValue()
        {
            List<KeyValuePair<string, string>> selectedKeyValues = new List<KeyValuePair<string, string>>();
            if (selectionIds is null)
                return null;
            foreach (var item in selectionIds)
            {
                // Looks up the full option for each selected id, because the result needs both the
                // text and the id.
                var p = fvalues.First(x => x.Id == item);
                string Id = p.Id;
              
                // Trims a trailing ".0" from ids, e.g. "12.0" becomes "12", while "12.5" is kept
                // as it is.
                if (Id.EndsWith(".0"))
                {
                    Id = p.Id.Split(".")[0];
                }
                // Each pair stores the display text as key and the id as value; SetSavedFilter
                // relies on this key being the text.
                selectedKeyValues.Add(new KeyValuePair<string, string>(p.Value, Id));
            }

            // An empty selection returns null rather than a value with no pairs.
            if (selectedKeyValues.Any())
                return new FilterValueDto() { Id = filter.ID, Type = filter.Type, Values = Array.Empty<string>(), SelectKeyValue = selectedKeyValues };
            return null;
        }

        public override void SetSavedFilter(FilterValueDto filter)
        {
            // Restores the selection by finding, for each saved pair, the first option whose text
            // equals the pair's key and taking its id.
            selectionIds = filter.SelectKeyValue.Select(x => fvalues.First(y => y.Value == x.Key).Id).ToList();
            StateHasChanged();
        }

        public override void ClearFilterValue()
        {
            selectionIds = new List<string>();
            StateHasChanged();
        }
    }
}
