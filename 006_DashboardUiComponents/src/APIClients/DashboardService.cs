/*
 * Wraps an injected HttpClient for dashboard API calls. Each public method first runs
 * CheckForToken, which reads a bearer token from browser local storage while none is held and sets
 * it as the client's default Authorization header. It then forwards to a matching HttpClient
 * extension, passing the localizer, and returns that extension's CommonApiResponse.
 */
using Blazored.LocalStorage;
using Dashboard.Dto;
using Dashboard.Dto.ApiResponse;
using Dashboard.Dto.Controls;
using Dashboard.Dto.Filters;
using Dashboard.Dto.Localization;
using Dashboard.UiComponents.Extenstions;
using Microsoft.Extensions.Localization;
using System;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace Dashboard.UiComponents.APIClients
{
    public class DashboardService
    {
        private HttpClient httpClient;
        string bearerToken = string.Empty;
        private readonly ILocalStorageService _localStorage;
        private readonly IStringLocalizer<DashboardResource> _loc;

        public DashboardService(HttpClient httpClient, ILocalStorageService localStorage, IStringLocalizer<DashboardResource> loc)
        {
            // 1000 seconds is far above HttpClient's 100-second default, so long dashboard queries
            // are not cut off; it is set before the client is kept for any request.
            httpClient.Timeout = TimeSpan.FromSeconds(1000);

            this.httpClient = httpClient;            
            _localStorage = localStorage;
            _loc = loc;
        }

        private async Task CheckForToken()
        {
            try
            {
                    // Only an empty or whitespace token triggers a lookup, so once a token is
                    // cached later calls reuse the header; a missing stored value leaves it empty
                    // and the next call looks again.
                    if (string.IsNullOrWhiteSpace(bearerToken))
                    {
                        var token = await _localStorage.GetItemAsStringAsync("bearerToken");
                        this.bearerToken = token;

                        this.httpClient.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", bearerToken);
                    }
                }
            catch(Exception ex)
            {
                // Failures are only logged, so the request still goes out with whatever header the
                // client already had.
                Console.WriteLine(ex);
            }
        }

        public async Task<CommonApiResponse<T>> PostJsonAsync<T,T1>(string url, T1 componenetFilters) where T : class
        {
            await CheckForToken();
            return await this.httpClient.PostJsonAsync<T, T1, DashboardResource>(url, componenetFilters, _loc);
        }

		public async Task<CommonApiResponse<T>> PostFileAsync<T>(string url, MultipartFormDataContent value) where T : class
		{
			await CheckForToken();
			return await this.httpClient.PostFileAsync<T, DashboardResource>(url, value, _loc);
		}

		public async Task<CommonApiResponse<T>> GetJsonAsync<T>(string apiWavestatusGetwavestatuslist) where T : class
        {
            await CheckForToken();
            return await this.httpClient.GetJsonAsync<T, DashboardResource>(apiWavestatusGetwavestatuslist, _loc);
        }


    }
}
