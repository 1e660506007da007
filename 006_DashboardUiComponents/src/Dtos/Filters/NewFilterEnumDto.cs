/*
 * Gives localized labels to the newer filter kinds; its values 7, 8 and 9 equal NewText, NewDate
 * and NewMulti in FilterTypeEnumDto, so an integer cast maps each to its counterpart.
 */
using System.ComponentModel.DataAnnotations;
using Dashboard.UiComponents.Localization;

namespace Dashboard.UiComponents.Dtos.Filters;

public enum NewFilterEnumDto
{
    [Display(Name = nameof(DashboardResource.Text), ResourceType = typeof(DashboardResource))]
    Text = 7,

    [Display(Name = nameof(DashboardResource.Date), ResourceType = typeof(DashboardResource))]
    Date = 8,

    [Display(Name = nameof(DashboardResource.MultiSelect), ResourceType = typeof(DashboardResource))]
    MultiSelect = 9
}
