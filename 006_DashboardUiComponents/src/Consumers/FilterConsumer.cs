/*
 * Manages filter definitions for a dynamic stream. One GET lists a stream's filters, optionally
 * with their data, and three POSTs create, update and delete a filter. Create returns the new
 * filter's GuidDto, while update and delete return a BooleanDto.
 */
using Dashboard.Dto.ApiResponse;
using Dashboard.Dto.Filters;
using Dashboard.UiComponents.APIClients;
using System.Net.Http;

namespace Dashboard.UiComponents.Consumers
{
    public class FilterConsumer
    {
        private readonly DashboardService _dashboardService;

        public FilterConsumer(DashboardService dashboardService)
        {
            _dashboardService = dashboardService;
        }

        /// <summary>
        /// Both arguments are path segments. The bool is interpolated through bool.ToString, so the
        /// route ends in "/True" or "/False".
        /// </summary>
        public async Task<CommonApiResponse<GetNewFiltersDetailsDto>> GetFiltersByDynamicStreamId(Guid dynamicStreamId,bool GetFiltersData = false)
        {
            var result = await _dashboardService.GetJsonAsync<GetNewFiltersDetailsDto>($"/dashboardApi/Filter/GetFiltersByDynamicStreamId/{dynamicStreamId}/{GetFiltersData}");

            return result;
        }

        public async Task<CommonApiResponse<GuidDto>> CreateFilter(NewFilterBaseDto model)
        {
            return await _dashboardService.PostJsonAsync<GuidDto, NewFilterBaseDto>("/dashboardApi/Filter/CreateFilter", model);
        }

        public async Task<CommonApiResponse<BooleanDto>> UpdateFilter(NewFilterBaseDto model)
        {
            return await _dashboardService.PostJsonAsync<BooleanDto, NewFilterBaseDto>("/dashboardApi/Filter/UpdateFilter", model);
        }

        public async Task<CommonApiResponse<BooleanDto>> DeleteFilter(Guid filterId)
        {
            // The bare Guid is the whole request body, with no wrapper object around it.
            return await _dashboardService.PostJsonAsync<BooleanDto, Guid>("/dashboardApi/Filter/DeleteFilter", filterId);
        }
    }
}
