/*
 * Lists the periods dates can be grouped by, ordered from finest to coarsest: Day 1, Week 2, Month
 * 3, Year 4, each with a localized label from DashboardResource.
 */
using System.ComponentModel.DataAnnotations;
using Dashboard.UiComponents.Localization;

namespace Dashboard.UiComponents.Dtos.Enums
{
    public enum DateGroupingEnumDto
    {
        [Display(Name = nameof(DashboardResource.Day), ResourceType = typeof(DashboardResource))]
        Day = 1,

        [Display(Name = nameof(DashboardResource.Week), ResourceType = typeof(DashboardResource))]
        Week = 2,

        [Display(Name = nameof(DashboardResource.Month), ResourceType = typeof(DashboardResource))]
        Month = 3,

        [Display(Name = nameof(DashboardResource.Year), ResourceType = typeof(DashboardResource))]
        Year = 4,
    }
}
