using System;
using System.Net;
using System.Text.Json;

namespace Dashboard.UiComponents.Dtos.ApiResponse;

/// <summary>
/// Common output structure for handling API responses.
/// </summary>
public class CommonApiResponse<T> where T : class
{
    /// <summary>
    /// Leaves RequestId null; only the protected constructors assign it.
    /// </summary>
    public CommonApiResponse()
    {
    }

    /// <summary>
    /// Factory method to create common output structure.
    /// </summary>
    public static CommonApiResponse<T> Create(HttpStatusCode statusCode, T result = null,
        string errorMessage = null)
    {
        // Only a 500 body is parsed as an error; any other status keeps result and leaves
        // ErrorMessage null, so Success is true.
        if (statusCode.Equals(HttpStatusCode.InternalServerError))
        {
            // errorMessage must be the JSON body: null or malformed text throws here. Keys match
            // case-insensitively, so detail fills Detail.
            var apiError = JsonSerializer.Deserialize<ApiErrorDto>(errorMessage, new JsonSerializerOptions { PropertyNameCaseInsensitive = true });
            return new CommonApiResponse<T>(statusCode, default, apiError.Detail);
        }

        return new CommonApiResponse<T>(statusCode, result, null);
    }

    /// <summary>
    /// Factory method to create common output structure.
    /// </summary>
    public static CommonApiResponse<T> CreateError(string errorMessage)
    {
        return new CommonApiResponse<T>(errorMessage);
    }

    #region Common

    public string Version => "1.2.3";
    public int? Code { get; set; }
    public string RequestId { get; }
    /// <summary>
    /// Derived, not stored: a null, empty or whitespace ErrorMessage all count as success.
    /// </summary>
    public bool Success => string.IsNullOrWhiteSpace(ErrorMessage);
    public string ErrorMessage { get; set; }

    public T Data { get; set; }

    #endregion

    #region Single

    protected CommonApiResponse(string errorMessage)
    {
        Count = 0;
        RequestId = Guid.NewGuid().ToString();
        Data = null;

        ErrorMessage = errorMessage;
    }

    protected CommonApiResponse(HttpStatusCode statusCode, T data = default, string errorMessage = default)
    {
        Count = 0;
        RequestId = Guid.NewGuid().ToString();
        Code = default;
        Data = data;

        ErrorMessage = errorMessage;
    }

    #endregion

    #region List

    public int Count { get; set; }
    public int? ListData { get; set; }
    public int Sum { get; set; }

    #endregion
}
