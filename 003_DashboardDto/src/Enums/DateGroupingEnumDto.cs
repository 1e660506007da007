/*
 * Date grouping units with localized labels, ordered from the shortest period to the longest.
 */
using Dashboard.Dto.Localization;
using System.ComponentModel.DataAnnotations;

namespace Dashboard.Dto.Enums;

public enum DateGroupingEnumDto
{
    /// <summary>
    /// Values start at one, so the default zero is not a valid grouping.
    /// </summary>
    [Display(Name = "Day", ResourceType = typeof(DashboardResource))]
    Day = 1,
    [Display(Name = "Week", ResourceType = typeof(DashboardResource))]
    Week = 2,
    [Display(Name = "Month", ResourceType = typeof(DashboardResource))]
    Month = 3,
    [Display(Name = "Year", ResourceType = typeof(DashboardResource))]
    Year = 4,
}
