/*
 * Wraps filter values in one untyped object.
 */
namespace Dashboard.UiComponents.Dtos.Filters
{
    public class FilterConfiguration
    {
        public object Values { get; set; }
    }
}
