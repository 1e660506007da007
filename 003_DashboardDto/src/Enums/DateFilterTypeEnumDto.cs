/*
 * Which end of a date range a filter sets, with localized labels.
 */
using Dashboard.Dto.Localization;
using System.ComponentModel.DataAnnotations;

namespace Dashboard.Dto.Enums;

public enum DateFilterTypeEnumDto
{
    [Display(Name = "StartDate", ResourceType = typeof(DashboardResource))]
    StartDate = 1,
    [Display(Name = "EndDate", ResourceType = typeof(DashboardResource))]
    EndDate = 2,
    [Display(Name = "None", ResourceType = typeof(DashboardResource))]
    None = 3
}
