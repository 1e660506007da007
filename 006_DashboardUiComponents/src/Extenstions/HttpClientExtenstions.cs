/*
 * Extension methods that turn an HttpClient call into a CommonApiResponse. Each one strips a
 * leading slash from the URL, sends the request, and on success deserializes the body with
 * Newtonsoft. On a non-success status, the body is read as an ApiErrorDto response, and its
 * message goes through the IStringLocalizer before CreateError wraps it. Any exception becomes an
 * "Error Calling Api" error response, so callers get a response object rather than an exception.
 */
using Dashboard.Dto.ApiResponse;
using Newtonsoft.Json;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading;

using Microsoft.Extensions.Localization;
namespace Dashboard.UiComponents.Extenstions
{
	public static class HttpClientExtenstions
	{
		/// <summary>
		/// Lowercases first because TextInfo.ToTitleCase leaves all-uppercase words unchanged; with
		/// that step, "DATA SOURCE" becomes "Data Source" under the current culture.
		/// </summary>
		public static string ToTitleCase(this string title)
		{
			return System.Globalization.CultureInfo.CurrentCulture.TextInfo.ToTitleCase(title.ToLower());
		}

		public static async Task<CommonApiResponse<T>> GetJsonAsync<T, LocType>(this HttpClient http, string url ,IStringLocalizer<LocType> loc) where T : class
		{
			try
			{
                // Dropping the leading "/" makes the path relative, so it resolves under the
                // BaseAddress path rather than the host root. For example, with a base path ending
                // "/app/", "dashboardApi/X" stays under "/app/". An empty url fails on url[0] and
                // ends in the catch.
                if (url[0] == '/')
                {
                    url = url[1..]; //remove '/' No need to add / for now while we get data from Wasm UI
                }
				var result = await http.GetAsync(url);

                if (result.IsSuccessStatusCode)
                {
                    var jsonString = await result.Content.ReadAsStringAsync();

                    // The literal "undefined" is replaced with "null" so that Newtonsoft can parse
                    // the body.
                    return Newtonsoft.Json.JsonConvert.DeserializeObject<CommonApiResponse<T>>(jsonString.Replace("undefined", "null"));

                }
                else
                {
                    var jsonString = await result.Content.ReadAsStringAsync();

                    var errorResponse = Newtonsoft.Json.JsonConvert.DeserializeObject<CommonApiResponse<ApiErrorDto>>(jsonString);

                    // The server's ErrorMessage is used as a localizer key, and with
                    // TempStringLocalizer it comes back unchanged. If the body yields null,
                    // reading ErrorMessage throws, and the catch returns the generic error.
                    return CommonApiResponse<T>.CreateError(loc[errorResponse.ErrorMessage]);
                }
            }
            catch (Exception ex)
			{
				return CommonApiResponse<T>.CreateError($"Error Calling Api: {ex.Message}");
			}
		}

		public static async Task<CommonApiResponse<TReturn>> PostJsonAsync<TReturn, TValue, LocType>(this HttpClient http, string url, TValue value,IStringLocalizer<LocType> loc) where TReturn : class
		{
			try
			{
                if (url[0] == '/')
                {
                    url = url[1..]; //remove '/' No need to add / for now while we get data from Wasm UI
                }
				// The value is serialized with Newtonsoft and sent as UTF-8 application/json.
				var stringContent = new StringContent(JsonConvert.SerializeObject(value), Encoding.UTF8, "application/json");

				var result = await http.PostAsync(url, stringContent);

				if (result.IsSuccessStatusCode)
				{
					var jsonString = await result.Content.ReadAsStringAsync();

					return JsonConvert.DeserializeObject<CommonApiResponse<TReturn>>(jsonString.Replace("undefined", "null"));
				}
				else
				{
					var jsonString = await result.Content.ReadAsStringAsync();

					var errorResponse = JsonConvert.DeserializeObject<CommonApiResponse<ApiErrorDto>>(jsonString);

					return CommonApiResponse<TReturn>.CreateError(loc[errorResponse.ErrorMessage]);
				}
			}
			catch (Exception ex)
			{
				return CommonApiResponse<TReturn>.CreateError($"Error Calling Api: {ex.Message}");
			}
		}
		public static async Task<CommonApiResponse<TReturn>> PostFileAsync<TReturn, LocType>(this HttpClient http, string url, MultipartFormDataContent value, IStringLocalizer<LocType> loc) where TReturn : class
		{
			try
			{
                if (url[0] == '/')
                {
                    url = url[1..]; //remove '/' No need to add / for now while we get data from Wasm UI
                }
                using CancellationTokenSource cts = new(TimeSpan.FromSeconds(1000));

				// The token cancels after 1000 seconds unless the HttpClient's own Timeout fires
				// first. Cancellation throws, and the catch below turns it into an error response.
				var result = await http.PostAsync(url, value, cts.Token);

				if (result.IsSuccessStatusCode)
				{
					var jsonString = await result.Content.ReadAsStringAsync();

					return JsonConvert.DeserializeObject<CommonApiResponse<TReturn>>(jsonString.Replace("undefined", "null"));
				}
				else
				{
					var jsonString = await result.Content.ReadAsStringAsync();

					var errorResponse = JsonConvert.DeserializeObject<CommonApiResponse<ApiErrorDto>>(jsonString);

					return CommonApiResponse<TReturn>.CreateError(loc[errorResponse.ErrorMessage]);
				}
			}
			catch (Exception ex)
			{
				return CommonApiResponse<TReturn>.CreateError($"Error Calling Api: {ex.Message}");
			}
		}
	}
}
