/*
 * Pairs a FilterQuery with its Filter so both travel together. The constructor sets both and
 * checks neither for null.
 */
namespace Dashboard.Domain.Models.Filters
{
    public class FilterDetailsDataDto
    {
        public FilterDetailsDataDto(FilterQuery filterQuery, Filter filter)
        {
            this.FilterQuery = filterQuery;
            this.Filter = filter;
        }

        public FilterQuery FilterQuery { get; set; }
        public Filter Filter { get; set; }
    }
}
