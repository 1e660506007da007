/*
 * Problem-details body that CommonApiResponse.Create parses from a 500 response, keeping Detail.
 */
namespace Dashboard.Dto.ApiResponse
{
    public class ApiErrorDto
    {
        public string Title { get; set; }
        public int Status { get; set; }
        public string Detail { get; set; }

        public object Errors { get; set; }

    }
}
