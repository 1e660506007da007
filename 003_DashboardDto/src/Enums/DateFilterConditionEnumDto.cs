/*
 * Comparison operators for date filters, numbered one to five, so zero, the default, matches none
 * of them. Each Display Name is a key looked up on DashboardResource to give the localized label.
 */
using Dashboard.Dto.Localization;
using System.ComponentModel.DataAnnotations;

namespace Dashboard.Dto.Enums;

public enum DateFilterConditionEnumDto
{
    [Display(Name = "Equal", ResourceType = typeof(DashboardResource))]
    Equal = 1,
    [Display(Name = "GreaterThan", ResourceType = typeof(DashboardResource))]
    GreaterThan = 2,
    [Display(Name = "GreaterThanEqual", ResourceType = typeof(DashboardResource))]
    GreaterThanEqual = 3,
    [Display(Name = "LessThan", ResourceType = typeof(DashboardResource))]
    LessThan = 4,
    [Display(Name = "LessThanEqual", ResourceType = typeof(DashboardResource))]
    LessThanEqual = 5,
}
