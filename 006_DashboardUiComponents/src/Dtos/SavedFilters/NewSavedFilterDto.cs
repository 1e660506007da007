/*
 * Request to save a filter's rules under a name for a control, marked private or not and advanced
 * or not; validation requires FilterName.
 */
using Dashboard.UiComponents.Localization;
using System;
using System.ComponentModel.DataAnnotations;

namespace Dashboard.UiComponents.Dtos.SavedFilters;

public class NewSavedFilterDto
{
    public Guid ControlId { get; set; }

    [Required(ErrorMessageResourceName = nameof(DashboardResource.SavedFilterNameRequired), ErrorMessageResourceType = typeof(DashboardResource))]
    public string FilterName { get; set; }

    public string FilterRules { get; set; }

    public bool IsPrivate { get; set; }

    public bool IsAdvancedFilter { get; set; }
}
