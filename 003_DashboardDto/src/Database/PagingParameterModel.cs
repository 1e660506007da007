/*
 * Holds a page number, a page size and a total count for paged results, all starting at 0.
 */
namespace Dashboard.Dto.Database
{
    public class PagingParameterModel
    {
        public int Page { get; set; }
        public int PageSize { get; set; }
        public int Total { get; set; }
    }
}
