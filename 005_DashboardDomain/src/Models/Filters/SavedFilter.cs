namespace Dashboard.Domain.Models.Filters;

/// <summary>
/// Named set of filter rules, saved per user and control.
/// </summary>
public class SavedFilter : Entity
{
    public Guid UserId { get; set; }

    public Guid ControlId { get; set; }

    public string FilterName { get; set; }

    public string FilterRules { get; set; }

    public bool IsPrivate { get; set; }

    public bool IsAdvancedFilter { get; set; }
}
