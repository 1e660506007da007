using Dashboard.Domain.Models.Filters;

namespace Dashboard.Domain.Interfaces;

/// <summary>
/// Describe a class that can be filtered.
/// </summary>
public interface IFilter
{
    /// <summary>
    /// The internal list of filterable attributes on the class.
    /// </summary>
    internal List<Filter> Filters { get; set; }
}
