using System.Net;
using System.Text.Json;

namespace Dashboard.Dto.ApiResponse
{
    /// <summary>
    /// Envelope for API results; Success depends only on ErrorMessage, not on Code or Data.
    /// </summary>
    public class CommonApiResponse<T> where T : class
    {
        public CommonApiResponse() { }

        /// <summary>
        /// A 500 status reads errorMessage as a JSON problem body, keeping its Detail (else the
        /// text itself, else the status name) and dropping result; other error statuses keep
        /// errorMessage (else the status name); success statuses keep result with no error.
        /// </summary>
        public static CommonApiResponse<T> Create(HttpStatusCode statusCode, T result = null, string errorMessage = null)
        {
            if (statusCode == HttpStatusCode.InternalServerError)
            {
                ApiErrorDto problemDetails = null;
                try
                {
                    problemDetails = JsonSerializer.Deserialize<ApiErrorDto>(errorMessage,
                        new JsonSerializerOptions { PropertyNameCaseInsensitive = true });
                }
                catch (Exception ex) when (ex is JsonException or ArgumentNullException) { }
                return new CommonApiResponse<T>(statusCode, null, problemDetails?.Detail ?? errorMessage ?? statusCode.ToString());
            }
            return new CommonApiResponse<T>(statusCode, result, (int)statusCode >= 400 ? errorMessage ?? statusCode.ToString() : default);
        }
        public static CommonApiResponse<T> CreateError(string errorMessage)
        {
            return new CommonApiResponse<T>(errorMessage);
        }

        public string Version { get { return "1.2.3"; } }

        public int? Code { get; set; }

        public string RequestId { get; }

        public string ErrorMessage { get; set; }

        public T Data { get; set; }

        protected CommonApiResponse(string errorMessage)
        {

            Count = 0;

            RequestId = Guid.NewGuid().ToString();

            Data = default;

            ErrorMessage = errorMessage;
        }

        protected CommonApiResponse(HttpStatusCode statusCode, T data = null, string errorMessage = null)
        {

            Count = 0;

            RequestId = Guid.NewGuid().ToString();

            Code = (int)statusCode;

            Data = data;

            ErrorMessage = errorMessage;

        }

        public int Count { get; set; }
        /// <summary>
        /// True when ErrorMessage is null, empty or whitespace; an error status made through Create
        /// always carries an ErrorMessage.
        /// </summary>
        public bool Success
        {
            get
            {
                return string.IsNullOrWhiteSpace(ErrorMessage);
            }
        }
        public int? ListData { get; set; }
        public int Sum { get; set; }
    }
}
