/*
 * Talks to the stream endpoints of the dashboard API. It reads stream summaries, details, data
 * sources and table columns by GET, with IDs and table names as path segments, and it creates,
 * updates and deletes streams by POST. Files enter through UploadStreamFile, which returns a
 * StreamFilePreviewDto, and a separate CreateStreamFromFile call posts a
 * CreateStreamFromFileUploadDto. Each method returns the DashboardService response wrapper
 * untouched.
 */
using Dashboard.Dto.ApiResponse;
using Dashboard.Dto.DataRequest;
using Dashboard.Dto.DynamicStream;
using Dashboard.UiComponents.APIClients;
using System.Net.Http;

namespace Dashboard.UiComponents.Consumers
{
    /// <summary>
    /// The class is internal, so only this assembly can reference it directly;
    /// ApplicationExtensions still registers it in the container.
    /// </summary>
    internal class StreamConsumer
    {
        private readonly DashboardService _dashboardService;

        public StreamConsumer(DashboardService dashboardService)
        {
            _dashboardService = dashboardService;
        }

        /// <summary>
        /// Fetches a single stream as a DynamicStreamDto from the GetStreamMinimal route.
        /// GetStreamDetails returns a DynamicStreamDetailsViewModel for the same ID instead.
        /// </summary>
        public async Task<CommonApiResponse<DynamicStreamDto>> GetStreamsMinimalById(Guid streamId)
        {
            var result = await _dashboardService.GetJsonAsync<DynamicStreamDto>($"/dashboardApi/Stream/GetStreamMinimal/{streamId}");

            return result;
        }

        public async Task<CommonApiResponse<List<DynamicStreamDto>>> GetStreams()
        {
            var result = await _dashboardService.GetJsonAsync<List<DynamicStreamDto>>("/dashboardApi/Stream/GetStreams");

            return result;
        }

        public async Task<CommonApiResponse<List<DdlDto>>> GetDataSources()
        {
            var result = await _dashboardService.GetJsonAsync<List<DdlDto>>("/dashboardApi/Stream/GetDataSources");

            return result;
        }

        public async Task<CommonApiResponse<DynamicStreamDetailsViewModel>> GetStreamDetails(Guid streamId)
        {
            var result = await _dashboardService.GetJsonAsync<DynamicStreamDetailsViewModel>($"/dashboardApi/Stream/GetStreamDetails/{streamId}");

            return result;
        }

        /// <summary>
        /// tableName becomes a path segment, so the table name and the data source ID together pick
        /// the columns. GetTableSuggestions uses the same pair.
        /// </summary>
        public async Task<CommonApiResponse<List<TableColumnsDto>>> GetTableColumns(string tableName, Guid dataSourceId)
        {
            var result = await _dashboardService.GetJsonAsync<List<TableColumnsDto>>($"/dashboardApi/Stream/GetTableColumns/{tableName}/{dataSourceId}");

            return result;
        }

        /// <summary>
        /// Unlike GetTableColumns, this looks the columns up from an existing stream, and the list
        /// type is nullable.
        /// </summary>
        public async Task<CommonApiResponse<List<TableColumnsDto>?>> GetColumnsByStreamId(Guid StreamId)
        {
            var result = await _dashboardService.GetJsonAsync<List<TableColumnsDto>?>($"/dashboardApi/Stream/GetColumnsByStreamId/{StreamId}");
            return result;
        }

        /// <summary>
        /// Create and update post the same DynamicStreamDetailsViewModel; only the route tells the
        /// server which action to take.
        /// </summary>
        public async Task<CommonApiResponse<DynamicStreamDto>> CreateStream(DynamicStreamDetailsViewModel model)
        {
            return await _dashboardService.PostJsonAsync<DynamicStreamDto, DynamicStreamDetailsViewModel>("/dashboardApi/Stream/CreateStream", model);
        }

        public async Task<CommonApiResponse<DynamicStreamDto>> UpdateStream(DynamicStreamDetailsViewModel model)
        {
            return await _dashboardService.PostJsonAsync<DynamicStreamDto, DynamicStreamDetailsViewModel>("/dashboardApi/Stream/UpdateStream", model);
        }

        public async Task<CommonApiResponse<BooleanDto>> DeleteStream(Guid model)
        {
            return await _dashboardService.PostJsonAsync<BooleanDto, Guid>("/dashboardApi/Stream/DeleteStream", model);
        }

        /// <summary>
        /// Multipart content goes through PostFileAsync rather than PostJsonAsync, so the caller
        /// builds the form body.
        /// </summary>
        public async Task<CommonApiResponse<StreamFilePreviewDto>> UploadStreamFile(MultipartFormDataContent model)
        {
            var result = await _dashboardService.PostFileAsync<StreamFilePreviewDto>($"/dashboardApi/Stream/UploadStreamFile", model);
            return result;
        }

        public async Task<CommonApiResponse<DynamicStreamDto>> CreateStreamFromFile(CreateStreamFromFileUploadDto model)
        {
            var result = await _dashboardService.PostJsonAsync<DynamicStreamDto, CreateStreamFromFileUploadDto>($"/dashboardApi/Stream/CreateStreamFromFile", model);
            return result;
        }

        public async Task<CommonApiResponse<List<TableColumnSuggestionDto>>> GetTableSuggestions(string tableName, Guid dataSourceId)
        {
            var result = await _dashboardService.GetJsonAsync<List<TableColumnSuggestionDto>>($"/dashboardApi/Stream/GetTableSuggestions/{tableName}/{dataSourceId}");
            return result;
        }
    }
}
