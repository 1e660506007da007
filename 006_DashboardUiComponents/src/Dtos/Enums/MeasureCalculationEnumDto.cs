/*
 * Lists the aggregate calculations for a measure, numbered 1 to 4, each labelled from
 * DashboardResource for display.
 */
using System.ComponentModel.DataAnnotations;
using Dashboard.UiComponents.Localization;

namespace Dashboard.UiComponents.Dtos.Enums
{
    /// <summary>
    /// No member is 0, so a default value of this type names no calculation.
    /// </summary>
    public enum MeasureCalculationEnumDto
    {
        [Display(Name = nameof(DashboardResource.Count), ResourceType = typeof(DashboardResource))]
        Count = 1,

        [Display(Name = nameof(DashboardResource.Avg), ResourceType = typeof(DashboardResource))]
        Avg = 2,

        [Display(Name = nameof(DashboardResource.Sum), ResourceType = typeof(DashboardResource))]
        Sum = 3,

        [Display(Name = nameof(DashboardResource.CountDistinct), ResourceType = typeof(DashboardResource))]
        CountDistinct = 4,
    }
}
