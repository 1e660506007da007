/*
 * Lists the comparisons a date filter can apply, equality and four ordering tests, numbered 1 to 5
 * with labels from DashboardResource.
 */
using System.ComponentModel.DataAnnotations;
using Dashboard.UiComponents.Localization;

namespace Dashboard.UiComponents.Dtos.Enums
{
    /// <summary>
    /// No member is 0, so an unset field of this type holds no named condition.
    /// </summary>
    public enum DateFilterConditionEnumDto
    {
        [Display(Name = nameof(DashboardResource.Equal), ResourceType = typeof(DashboardResource))]
        Equal = 1,

        [Display(Name = nameof(DashboardResource.GreaterThan), ResourceType = typeof(DashboardResource))]
        GreaterThan = 2,

        [Display(Name = nameof(DashboardResource.GreaterThanEqual), ResourceType = typeof(DashboardResource))]
        GreaterThanEqual = 3,

        [Display(Name = nameof(DashboardResource.LessThan), ResourceType = typeof(DashboardResource))]
        LessThan = 4,

        [Display(Name = nameof(DashboardResource.LessThanEqual), ResourceType = typeof(DashboardResource))]
        LessThanEqual = 5,
    }
}
