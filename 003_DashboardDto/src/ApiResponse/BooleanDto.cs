/*
 * Carries a success flag together with a message describing the outcome.
 */
namespace Dashboard.Dto.ApiResponse
{
    public class BooleanDto
    {
        public bool IsSuccess { get; set; }
        public string Message { get; set; }
    }
}
