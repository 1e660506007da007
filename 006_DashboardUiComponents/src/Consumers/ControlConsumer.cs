/*
 * Reads control filter definitions from the dashboard API through the shared DashboardService.
 * Single lookups use GET with every identifier in the query string, while the bulk call POSTs the
 * list of filter IDs as the body. Each method returns the service's response wrapper without
 * inspecting it.
 */
using Dashboard.Dto.ApiResponse;
using Dashboard.Dto.Controls;
using Dashboard.Dto.Filters;
using Dashboard.UiComponents.APIClients;
using System.Text.Json;

namespace Dashboard.UiComponents.Consumers
{
    public class ControlConsumer
    {
        private readonly DashboardService _dashboardService;

        public ControlConsumer(DashboardService dashboardService)
        {
            _dashboardService = dashboardService;
        }
        /// <summary>
        /// A default UnitValue is sent as an empty "UnitValue=" parameter rather than being left
        /// out of the query.
        /// </summary>
        public async Task<CommonApiResponse<GetFilterDtoUI?>> GetControlFilter(Guid controlId, Guid FilterId, string OracleControlID, string UnitValue = "")
        {
            string url = $"/dashboardApi/Control/GetFilter?ControlID={controlId}&FilterID={FilterId}&OracleControlID={OracleControlID}&UnitValue={UnitValue}";

            var result = await _dashboardService.GetJsonAsync<GetFilterDtoUI?>(url);

            return result;
        }

        public async Task<CommonApiResponse<GetControlComponentsFiltersDto?>> GetControlComponentsFilters(Guid controlId)
        {
            string url = $"/dashboardApi/Control/GetControlComponentsFilters?ID={controlId}";

            var result = await _dashboardService.GetJsonAsync<GetControlComponentsFiltersDto?>(url);

            return result;
        }

        /// <summary>
        /// ControlID and UnitValue go in the query while FilterIDs is the JSON body, and the reply
        /// is a list of GetFilterDtoUI.
        /// </summary>
        public async Task<CommonApiResponse<List<GetFilterDtoUI>?>> GetControlFiltersData(Guid ControlID, List<Guid> FilterIDs, string UnitValue = "")
        {
            string url = $"/dashboardApi/Control/GetControlFiltersData?ControlID={ControlID}&UnitValue={UnitValue}";

            var result = await _dashboardService.PostJsonAsync<List<GetFilterDtoUI>?, List<Guid>>(url, FilterIDs);

            return result;
        }
    }
}
