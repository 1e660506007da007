/*
 * Names the three kinds of data a column can hold, numbered from 1 with labels from
 * DashboardResource, so the default value 0 matches no member.
 */
using System.ComponentModel.DataAnnotations;
using Dashboard.UiComponents.Localization;

namespace Dashboard.UiComponents.Dtos.Enums
{
    public enum ColumnTypeEnumDto
    {
        [Display(Name = nameof(DashboardResource.Text), ResourceType = typeof(DashboardResource))]
        Text = 1,

        [Display(Name = nameof(DashboardResource.Number), ResourceType = typeof(DashboardResource))]
        Number = 2,

        [Display(Name = nameof(DashboardResource.Date), ResourceType = typeof(DashboardResource))]
        Date = 3,
    }
}
