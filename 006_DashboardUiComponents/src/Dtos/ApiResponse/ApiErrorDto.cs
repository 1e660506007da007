namespace Dashboard.UiComponents.Dtos.ApiResponse;

/// <summary>
/// Error details returned from API Exception.
/// </summary>
public class ApiErrorDto
{
    /// <summary>
    /// Request Error.
    /// </summary>
    public string Title { get; set; }

    /// <summary>
    /// Error status. 500
    /// </summary>
    public int Status { get; set; }

    /// <summary>
    /// API Detailed error message.
    /// </summary>
    public string Detail { get; set; }

    /// <summary>
    /// Error message.
    /// </summary>
    public object Errors { get; set; }
}
