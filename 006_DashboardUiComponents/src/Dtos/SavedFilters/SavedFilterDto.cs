/*
 * Saved filter as kept for a user: its id, its name and its rules as a string.
 */
using System;

namespace Dashboard.UiComponents.Dtos.SavedFilters;

public class SavedFilterDto
{
    public Guid FilterId { get; set; }

    public Guid UserId { get; set; }

    public string FilterName { get; set; }

    public string FilterRules { get; set; }
}
