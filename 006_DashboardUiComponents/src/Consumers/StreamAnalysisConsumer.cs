/*
 * Gives the UI access to the analysis components belonging to a stream. Reads are GETs with the
 * stream or component ID as the last path segment. Create, duplicate and update POST a DTO and get
 * back the resulting AnalysisComponentDto, while delete POSTs a bare Guid and gets a BooleanDto.
 * Nothing is checked or transformed here, so any error handling rests on the wrapper that
 * DashboardService returns.
 */
using Dashboard.Dto.AnalysisComponent;
using Dashboard.Dto.ApiResponse;
using Dashboard.Dto.Controls;
using Dashboard.UiComponents.APIClients;
namespace Dashboard.UiComponents.Consumers
{
    public class StreamAnalysisConsumer
    {
        private readonly DashboardService _dashboardService;

        public StreamAnalysisConsumer(DashboardService dashboardService)
        {
            _dashboardService = dashboardService;
        }

        /// <summary>
        /// The stream ID selects the list, and each item is an AnalysisComponentDto.
        /// </summary>
        public async Task<CommonApiResponse<List<AnalysisComponentDto>?>> GetStreamAnalysisByStreamId(Guid streamId)
        {
            var result = await _dashboardService.GetJsonAsync<List<AnalysisComponentDto>?>($"/dashboardApi/AnalysisComponent/GetStreamAnalysisByStreamId/{streamId}");
            return result;
        }

        /// <summary>
        /// This takes the same component ID as GetAnalysisControlByComponentId, but returns the
        /// details DTO. That details DTO is also the type UpdateAnalysisComponent posts back.
        /// </summary>
        public async Task<CommonApiResponse<AnalysisComponentDetailsDto?>> GetStreamAnalysisByComponentId(Guid componentId)
        {
            var result = await _dashboardService.GetJsonAsync<AnalysisComponentDetailsDto?>($"/dashboardApi/AnalysisComponent/GetStreamAnalysisByComponentId/{componentId}");
            return result;
        }

        /// <summary>
        /// Yields a ControlWithComponentsDto keyed by the component ID, not the analysis details.
        /// </summary>
        public async Task<CommonApiResponse<ControlWithComponentsDto?>> GetAnalysisControlByComponentId(Guid componentId)
        {
            var result = await _dashboardService.GetJsonAsync<ControlWithComponentsDto?>($"/dashboardApi/AnalysisComponent/GetAnalysisControlByComponentId/{componentId}");
            return result;
        }

        public async Task<CommonApiResponse<AnalysisComponentDto?>> CreateAnalysisComponent(CreateAnalysisComponentDto model)
        {
            var result = await _dashboardService.PostJsonAsync<AnalysisComponentDto?, CreateAnalysisComponentDto>($"/dashboardApi/AnalysisComponent/CreateAnalysisComponent", model);
            return result;
        }

        /// <summary>
        /// The duplicate comes back as an AnalysisComponentDto, the same shape that create returns.
        /// </summary>
        public async Task<CommonApiResponse<AnalysisComponentDto?>> DuplicateAnalysisComponent(DuplicateAnalysisComponentDto model)
        {
            var result = await _dashboardService.PostJsonAsync<AnalysisComponentDto?, DuplicateAnalysisComponentDto>($"/dashboardApi/AnalysisComponent/DuplicateAnalysisComponent", model);
            return result;
        }

        public async Task<CommonApiResponse<AnalysisComponentDto?>> UpdateAnalysisComponent(AnalysisComponentDetailsDto model)
        {
            var result = await _dashboardService.PostJsonAsync<AnalysisComponentDto?, AnalysisComponentDetailsDto>($"/dashboardApi/AnalysisComponent/UpdateAnalysisComponent", model);
            return result;
        }

        /// <summary>
        /// The Guid passed as streamId is posted as the whole body to DeleteAnalysisComponent.
        /// </summary>
        public async Task<CommonApiResponse<BooleanDto?>> DeleteAnalysisComponent(Guid streamId)
        {
            var result = await _dashboardService.PostJsonAsync<BooleanDto?, Guid>($"/dashboardApi/AnalysisComponent/DeleteAnalysisComponent", streamId);
            return result;
        }
    }
}
