/*
 * Wraps a filter's values as an untyped object.
 */
namespace Dashboard.Dto.Filters
{
    public class FilterConfiguration
    {
        public object Values { get; set; }
    }
}
