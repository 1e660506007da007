/*
 * A success flag paired with a message, returned as an API payload.
 */
namespace Dashboard.UiComponents.Dtos.ApiResponse;

public class BooleanDto
{
    public bool IsSuccess { get; set; }
    public string Message { get; set; }
}
