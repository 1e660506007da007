/*
 * Data kinds a column can hold, each with a localized label from DashboardResource.
 */
using Dashboard.Dto.Localization;
using System.ComponentModel.DataAnnotations;

namespace Dashboard.Dto.Enums;

public enum ColumnTypeEnumDto
{
    [Display(Name = "None", ResourceType = typeof(DashboardResource))]
    None = 0,
    [Display(Name = "Text", ResourceType = typeof(DashboardResource))]
    Text = 1,
    [Display(Name = "Number", ResourceType = typeof(DashboardResource))]
    Number = 2,
    [Display(Name = "Date", ResourceType = typeof(DashboardResource))]
    Date = 3
}
