/*
 * Builds the option list for a single-choice filter and converts the chosen option to and from a
 * FilterValueDto. LoadFilterData fills fvalues from the filter's configuration or, failing that,
 * from its raw value rows, and a matching drill-down value narrows the list to one option.
 * GetFilterValue and SetSavedFilter then look options up in fvalues, so they rely on
 * LoadFilterData having run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dashboard.Dto.Enums;
using Dashboard.UiComponents.Components.BaseComponents;
using Dashboard.Dto.Controls;
using Dashboard.Dto.Filters;
using Dashboard.Dto.Localization;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Newtonsoft.Json;

namespace Dashboard.UiComponents.Components.Filters;

public partial class SingleSelectFilter: BaseFilter
{
    [Inject] IStringLocalizer<DashboardResource> Loc { get; set; }
    [Inject] private IJSRuntime _js { get; set; }
    [CascadingParameter] public List<DrillDownControlItemFilterValue> DrillDownValues { get; set; } =  new();
    private bool isLoading = true;
    public GetFilterDtoUI filter { get; set; } = new GetFilterDtoUI();
    public string selectedValueId { get; set; }
    public List<SelectListDto> fvalues { get; set; }
    
    public override async Task LoadFilterData(GetFilterDtoUI filterDtoUI)
    {
        filter = filterDtoUI;
        if (filter != null)
        {
            // Serializing and deserializing the configuration converts whatever object it holds
            // into a FilterConfiguration.
            var filterVal = JsonConvert.DeserializeObject<FilterConfiguration> (JsonConvert.SerializeObject(filter.Configuration));
            if (filterVal!=null && filterVal.Values!=null)
            {
                var val =  JsonConvert.SerializeObject(filterVal.Values);
                fvalues =  JsonConvert.DeserializeObject<List<SelectListDto>>(val);
            }
            else
            {
                // Each raw row supplies its id at index 0 and its display text at index 1.
                fvalues = filter.Values.Select(x => new SelectListDto()
                {
                    Id = x[0].ToString(), Value = x[1].ToString()
                }).ToList();
            }}
        // A drill-down entry whose id matches this filter replaces all options with a single
        // option that uses the drill value as both id and text.
        var DrillDownFilterVal = DrillDownValues.FirstOrDefault(drill => drill.id.ToString() == FilterId);
        if (DrillDownFilterVal != null)
        {
            fvalues = new List<SelectListDto>()
            {
                new ()
                {
                    Id = DrillDownFilterVal.value,
                    Value = DrillDownFilterVal.value
                }
            };
        }
        isLoading = false;
    }

    public override FilterValueDto GetFilterValue()
    {
        if (!string.IsNullOrEmpty(selectedValueId))
        {
            List<KeyValuePair<string, string>> pair = new List<KeyValuePair<string, string>>();
            // First throws if the selected id is not among the loaded options.
            var filterval = fvalues.First(x => x.Id == selectedValueId);
            var id = filterval.Id;
            // Ids that end in ".0" lose that suffix, so "42.0" is sent as "42".
            if (id.EndsWith(".0"))
            {
                id = filterval.Id.Split(".")[0];
            }
            // The key is the display text and the value is the id, which SetSavedFilter relies on
            // when it restores a selection.
            pair.Add(new KeyValuePair<string, string>(filterval.Value,id));
            
            FilterValueDto dto = new FilterValueDto()
            {
                Id = filter.ID,
                Type = filter.Type,
                Values = [],
                SelectKeyValue = pair
            };
            return dto;
        }

        // With no selection the filter contributes nothing.
        return null;
    }

    public override void SetSavedFilter(FilterValueDto filter)
    {
        // A saved filter is matched by display text, so its first key must equal some option's
        // Value, or First throws.
        var filterval = fvalues.First(y => y.Value == filter.SelectKeyValue[0].Key);
        selectedValueId = filterval.Id;
    }
    public override void ClearFilterValue()
    {
        selectedValueId = string.Empty;
        StateHasChanged();
    }
}
