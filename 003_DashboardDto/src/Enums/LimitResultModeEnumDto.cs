/*
 * Whether results are limited to the top or the lowest values. None is zero, so an unset value
 * means no limit.
 */
using Dashboard.Dto.Localization;
using System.ComponentModel.DataAnnotations;

namespace Dashboard.Dto.Enums;

public enum LimitResultModeEnumDto
{
    [Display(Name = "None", ResourceType = typeof(DashboardResource))]
    None = 0,
    [Display(Name = "Top", ResourceType = typeof(DashboardResource))]
    Top = 1,
    [Display(Name = "Lowest", ResourceType = typeof(DashboardResource))]
    Lowest = 2
}
