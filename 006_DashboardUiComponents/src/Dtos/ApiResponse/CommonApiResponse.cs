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
        // A 500 body is parsed as an error; any other error status keeps errorMessage (else the
        // status name), and a success status keeps result and leaves ErrorMessage null.
        if (statusCode.Equals(HttpStatusCode.InternalServerError))
        {
            // errorMessage is read as the JSON body; keys match case-insensitively, so detail fills
            // Detail. Null, plain text or a body without detail keeps the text or the status name.
            ApiErrorDto apiError = null;
            try
            {
                apiError = JsonSerializer.Deserialize<ApiErrorDto>(errorMessage, new JsonSerializerOptions { PropertyNameCaseInsensitive = true });
            }
            catch (Exception ex) when (ex is JsonException or ArgumentNullException) { }
            return new CommonApiResponse<T>(statusCode, default, apiError?.Detail ?? errorMessage ?? statusCode.ToString());
        }

        return new CommonApiResponse<T>(statusCode, result, (int)statusCode >= 400 ? errorMessage ?? statusCode.ToString() : null);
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
        Code = (int)statusCode;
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
