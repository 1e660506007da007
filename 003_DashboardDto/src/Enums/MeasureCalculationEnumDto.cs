/*
 * Aggregations applied to a measure, each with a localized label keyed on DashboardResource. Count
 * is one, so zero, the default, is none of them.
 */
using Dashboard.Dto.Localization;
using System.ComponentModel.DataAnnotations;

namespace Dashboard.Dto.Enums;

public enum MeasureCalculationEnumDto
{
        [Display(Name = "Count", ResourceType = typeof(DashboardResource))]
        Count = 1,
        [Display(Name = "Avg", ResourceType = typeof(DashboardResource))]
        Avg = 2,
        [Display(Name = "Sum", ResourceType = typeof(DashboardResource))]
        Sum = 3,
        [Display(Name = "CountDistinct", ResourceType = typeof(DashboardResource))]
        CountDistinct = 4,
}
