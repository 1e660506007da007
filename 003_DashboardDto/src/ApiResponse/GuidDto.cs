/*
 * Wraps one Guid in a class, since CommonApiResponse<T> accepts only reference types.
 */
namespace Dashboard.Dto.ApiResponse
{
    public class GuidDto
    {
        public Guid Guid { get; set; }
    }
}
