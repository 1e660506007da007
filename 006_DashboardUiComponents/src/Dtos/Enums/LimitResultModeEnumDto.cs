/*
 * Chooses whether results are limited and from which end, top or lowest; None is 0, so an unset
 * value equals None.
 */
using System.ComponentModel.DataAnnotations;
using Dashboard.UiComponents.Localization;

namespace Dashboard.UiComponents.Dtos.Enums
{
    public enum LimitResultModeEnumDto
    {
        [Display(Name = nameof(DashboardResource.None), ResourceType = typeof(DashboardResource))]
        None = 0,

        [Display(Name = nameof(DashboardResource.Top), ResourceType = typeof(DashboardResource))]
        Top = 1,

        [Display(Name = nameof(DashboardResource.Lowest), ResourceType = typeof(DashboardResource))]
        Lowest = 2,
    }
}
