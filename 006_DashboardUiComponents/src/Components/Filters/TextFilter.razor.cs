/*
 * Holds a free-text filter value and converts it to and from a FilterValueDto. LoadFilterData only
 * stores the filter definition, which GetFilterValue later reads for its id and type.
 */
using System.Linq.Expressions;
using System.Threading.Tasks;
using Dashboard.Dto.Enums;
using Dashboard.UiComponents.Components.BaseComponents;
using Dashboard.Dto.Controls;
using Dashboard.Dto.Filters;
using Dashboard.Dto.Localization;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;

namespace Dashboard.UiComponents.Components.Filters;

public partial class TextFilter: BaseFilter
{
    [Inject] IStringLocalizer<DashboardResource> Loc { get; set; }
    [Inject] private IJSRuntime _js { get; set; }
    private bool isLoading = true;
    public GetFilterDtoUI filter { get; set; } = new GetFilterDtoUI();
    public string filtertxt { get; set; }
    
    public override async Task LoadFilterData(GetFilterDtoUI filterDtoUI)
    {
        filter = filterDtoUI;
        isLoading = false;
    }

    public override FilterValueDto GetFilterValue()
    {
        // Whitespace-only text counts as no value, so null is returned instead of a dto.
        if (!string.IsNullOrWhiteSpace(filtertxt))
        {
            FilterValueDto dto = new FilterValueDto();
            dto.Id = filter.ID;
            dto.Type = filter.Type;
            dto.Values = [filtertxt];
            dto.SelectKeyValue = [];
            return dto;
        }

        return null;
    }

    public override void SetSavedFilter(FilterValueDto filter)
    {
        // Only the first saved value is restored, and an empty Values list would throw here.
        filtertxt = filter.Values[0];
        StateHasChanged();
    }
    
    public override void ClearFilterValue()
    {
        // After clearing, GetFilterValue returns null until new text is entered.
        filtertxt = string.Empty;
        StateHasChanged();
    }
}
