/*
 * A localized subset of filter kinds whose values are taken from FilterTypeEnumDto. Text, Date and
 * MultiSelect therefore equal 7, 8 and 9, and cast directly between the two enums.
 */
using Dashboard.Dto.Localization;
using System.ComponentModel.DataAnnotations;

namespace Dashboard.Dto.Filters;

public enum NewFilterEnumDto
{
    [Display(Name = "Text", ResourceType = typeof(DashboardResource))]
    Text = (int)FilterTypeEnumDto.NewText,
    
    [Display(Name = "Date", ResourceType = typeof(DashboardResource))]
    Date = (int)FilterTypeEnumDto.NewDate,
    [Display(Name = "MultiSelect", ResourceType = typeof(DashboardResource))]
    MultiSelect = (int)FilterTypeEnumDto.NewMulti,
}
