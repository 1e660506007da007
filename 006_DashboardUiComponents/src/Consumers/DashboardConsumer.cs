/*
 * Passes dashboard listing and editing requests to the dashboard API. The user's dashboards come
 * back as a DdlDto list, while the create, add-component and update calls each POST their DTO and
 * receive a BooleanDto inside the service's response wrapper.
 */
using Dashboard.Dto.ApiResponse;
using Dashboard.Dto.Dashboard;
using Dashboard.Dto.DataRequest;
using Dashboard.UiComponents.APIClients;

namespace Dashboard.UiComponents.Consumers
{
    public class DashboardConsumer
    {
        private readonly DashboardService _dashboardService;

        public DashboardConsumer(DashboardService dashboardService)
        {
            _dashboardService = dashboardService;
        }

        /// <summary>
        /// The request carries no user identifier or other parameter of its own.
        /// </summary>
        public async Task<CommonApiResponse<List<DdlDto>?>> GetUserDashboards()
        {
            var result = await _dashboardService.GetJsonAsync<List<DdlDto>?>($"/dashboardApi/Dashboard/GetUserDashboards");

            return result;
        }

        /// <summary>
        /// The dashboard and its component arrive together in one DTO and go out as a single POST
        /// body.
        /// </summary>
        public async Task<CommonApiResponse<BooleanDto?>> CreateDashboardWithComponent(CreateDashboardWithComponentDto model)
        {
            var result = await _dashboardService.PostJsonAsync<BooleanDto?, CreateDashboardWithComponentDto>($"/dashboardApi/Dashboard/CreateDashBoardWithComponent", model);

            return result;
        }

        public async Task<CommonApiResponse<BooleanDto?>> AddComponentToDashboard(AddDashboardComponentDto model)
        {
            var result = await _dashboardService.PostJsonAsync<BooleanDto?, AddDashboardComponentDto>($"/dashboardApi/Dashboard/AddDashboardComponent", model);

            return result;
        }

        /// <summary>
        /// Returning the awaited call directly behaves the same as the result-variable form the
        /// other methods use.
        /// </summary>
        public async Task<CommonApiResponse<BooleanDto?>> UpdateDashboard(UpdateDashboardDto model)
        {
            return await _dashboardService.PostJsonAsync<BooleanDto?, UpdateDashboardDto>("/dashboardApi/Dashboard/UpdateDashboard", model);
        }
    }
}
