/*
 * Lists, creates and deletes saved filters for a control through the dashboard API. The list call
 * puts the control ID and the advanced-filter flag in the path, and the two changes POST their
 * DTOs as JSON.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Dashboard.Dto.ApiResponse;
using Dashboard.Dto.SavedFilters;
using Dashboard.UiComponents.APIClients;
namespace Dashboard.UiComponents.Consumers
{
    public class SavedFilterConsumer
    {
        private readonly DashboardService _dashboardService;

        public SavedFilterConsumer(DashboardService dashboardService)
        {
            _dashboardService = dashboardService;
        }
        /// <summary>
        /// IsAdvancedFilter is written as "True" or "False" in the last path segment.
        /// </summary>
        public async Task<CommonApiResponse<List<SavedFilterDto>?>> GetSavedFilter(Guid ControlId, bool IsAdvancedFilter)
        {
            var result = await _dashboardService.GetJsonAsync<List<SavedFilterDto>?>($"/dashboardApi/SavedFilter/GetSavedFilter/{ControlId}/{IsAdvancedFilter}");
            return result;
        }

        public async Task<CommonApiResponse<SavedFilterDto?>> NewSavedFilter(NewSavedFilterDto Model)
        {
            var result = await _dashboardService.PostJsonAsync<SavedFilterDto?, NewSavedFilterDto>($"/dashboardApi/SavedFilter/NewSavedFilter", Model);
            return result;
        }

        /// <summary>
        /// Deletion takes the ID wrapped in a GuidDto, unlike FilterConsumer.DeleteFilter, which
        /// posts a bare Guid.
        /// </summary>
        public async Task<CommonApiResponse<BooleanDto?>> DeleteSavedFilter(GuidDto Model)
        {
            var result = await _dashboardService.PostJsonAsync<BooleanDto?, GuidDto>($"/dashboardApi/SavedFilter/DeleteSavedFilter", Model);
            return result;
        }
    }
}
