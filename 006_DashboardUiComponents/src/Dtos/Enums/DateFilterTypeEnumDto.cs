/*
 * Marks a date as a start date, an end date or neither, numbered 1 to 3; None is 3, so the default
 * value 0 is not None.
 */
using System.ComponentModel.DataAnnotations;
using Dashboard.UiComponents.Localization;

namespace Dashboard.UiComponents.Dtos.Enums
{
    public enum DateFilterTypeEnumDto
    {
        [Display(Name = nameof(DashboardResource.StartDate), ResourceType = typeof(DashboardResource))]
        StartDate = 1,

        [Display(Name = nameof(DashboardResource.EndDate), ResourceType = typeof(DashboardResource))]
        EndDate = 2,

        [Display(Name = nameof(DashboardResource.None), ResourceType = typeof(DashboardResource))]
        None = 3,
    }
}
