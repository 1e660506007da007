/*
 * Fetches chart data for one component: the filter list is POSTed as the body, the component,
 * control and unit identifiers go in the query string, and the wrapped response is returned as is.
 */
using Dashboard.Dto.ApiResponse;
using Dashboard.Dto.Charts;
using Dashboard.Dto.Filters;
using Dashboard.UiComponents.APIClients;

namespace Dashboard.UiComponents.Consumers
{
    public class ComponentConsumer
    {
        private readonly DashboardService _dashboardService;

        public ComponentConsumer(DashboardService dashboardService)
        {
            _dashboardService = dashboardService;
        }

        /// <summary>
        /// If UnitValue or controlId is omitted, it is still sent: UnitValue as an empty
        /// "UnitValue=" and controlId as Guid.Empty.
        /// </summary>
        public async Task<CommonApiResponse<ComponentDataDtoUI?>> GetChartData(List<FilterValueDto> ComponenetFilters, Guid ComponenetId, string OracleControlID, string UnitValue = "",Guid controlId=new Guid())
        {
            string url = $"/dashboardApi/Component/GetChartData?componentId={ComponenetId}&OracleControlID={OracleControlID}&UnitValue={UnitValue}&ControlID={controlId}";

            var result = await _dashboardService.PostJsonAsync<ComponentDataDtoUI?, List<FilterValueDto>>(url, ComponenetFilters);

            return result;
        }
    }
}
