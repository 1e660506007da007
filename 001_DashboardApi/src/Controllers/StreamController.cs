/*
 * Exposes stream and data-source endpoints under dashboardApi/Stream. Each action turns route
 * values, a JSON body or an uploaded file into one MediatR query or command and returns the
 * handler's result unchanged. None of these actions reads the caller's identity from HttpContext,
 * unlike the saved-filter controller. The controller keeps nothing between calls, so
 * UploadStreamFile's preview and CreateStreamFromFile are independent requests, and any link
 * between them must travel in the client's request body.
 */
using Dashboard.Dto.ApiResponse;
using Dashboard.Dto.DataRequest;
using Dashboard.Dto.DynamicStream;
using Dashboard.Service.Stream.Commands.CreateStream;
using Dashboard.Service.Stream.Commands.CreateStreamFromFile;
using Dashboard.Service.Stream.Commands.DeleteStream;
using Dashboard.Service.Stream.Commands.UpdateStream;
using Dashboard.Service.Stream.Commands.UplaodStreamFile;
using Dashboard.Service.Stream.Queries.GetColumns;
using Dashboard.Service.Stream.Queries.GetColumnsByStreamId;
using Dashboard.Service.Stream.Queries.GetDatasources;
using Dashboard.Service.Stream.Queries.GetStreamDetails;
using Dashboard.Service.Stream.Queries.GetStreamMinimal;
using Dashboard.Service.Stream.Queries.GetStreams;
using Dashboard.Service.Stream.Queries.GetTableSuggegtions;
using MediatR;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace Dashboard.Api.Controllers;

[ApiController]
[Route("dashboardApi/[controller]")]
public class StreamController : ControllerBase
{
    private readonly IMediator _mediator;
    public StreamController(IMediator mediator)
    {
        this._mediator = mediator;
    }

    /// <summary>
    /// Gets all columns in a particular datatable in a particular data source.
    /// </summary>
    [HttpGet("GetTableColumns/{tableName}/{datasource}")]
    public async Task<List<TableColumnsDto>> GetTableColumns(string tableName,Guid datasource)
    {
        return await _mediator.Send(new GetColumnsQuery(tableName,datasource));
    }

    /// <summary>
    /// The :Guid constraint keeps non-Guid segments from matching this route at all.
    /// </summary>
    [HttpGet("GetColumnsByStreamId/{StreamId:Guid}")]
    public async Task<List<TableColumnsDto>> GetColumnsByStreamId(Guid StreamId)
    {
        return await _mediator.Send(new GetColumnsByStreamIdQuery(StreamId));
    }

    /// <summary>
    /// Gets all data sources.
    /// </summary>
    [HttpGet("GetDataSources")]
    public async Task<List<DdlDto>> GetDataSources()
    {
        return await _mediator.Send(new GetDataSourcesQuery());
    }

    [HttpPost("CreateStream")]
    public async Task<DynamicStreamDto> CreateStream([FromBody] DynamicStreamDetailsDto stream)
    {
        return await _mediator.Send(new CreateStreamCommand(stream));
    }

    [HttpGet("GetStreams")]
    public async Task<List<DynamicStreamDto>> GetStreams()
    {
        return await _mediator.Send(new GetStreamsQuery());
    }

    [HttpGet("GetStreamMinimal/{streamID:Guid}")]
    public async Task<DynamicStreamDto> GetStreamMinimal(Guid streamID)
    {
        return await _mediator.Send(new GetStreamMinimalQuery(streamID));
    }

    [HttpGet("GetStreamDetails/{streamID:Guid}")]
    public async Task<DynamicStreamDetailsDto> GetStreamDetails(Guid streamID)
    {
        return await _mediator.Send(new GetStreamsDetailsQuery(streamID));
    }

    [HttpPost("UpdateStream")]
    public async Task<DynamicStreamDto> UpdateStream([FromBody] DynamicStreamDetailsDto stream)
    {
        return await _mediator.Send(new UpdateStreamCommand(stream));
    }

    /// <summary>
    /// The body is bound directly to a Guid, so it must be a bare JSON string such as "3f2a…"
    /// rather than an object like the GuidDto used for saved-filter deletion.
    /// </summary>
    [HttpPost("DeleteStream")]
    public async Task<BooleanDto> DeleteStream([FromBody] Guid streamID)
    {
        return await _mediator.Send(new DeleteStreamCommand(streamID));
    }


    /// <summary>
    /// The uploaded file binds from the multipart form field whose name matches the parameter,
    /// File.
    /// </summary>
    [HttpPost("UploadStreamFile")]
    public async Task<StreamFilePreviewDto> UploadStreamFile(IFormFile File)
    {
        // The handler receives the client-supplied file name and an open read stream over the
        // upload instead of the IFormFile itself; this action does not dispose that stream.
        return await _mediator.Send(new UploadStreamFileCommand(File.FileName,File.OpenReadStream()));
    }


    [HttpPost("CreateStreamFromFile")]
    public async Task<DynamicStreamDto> CreateStreamFromFile ([FromBody] CreateStreamFromFileUploadDto Model)
    {
        return await _mediator.Send(new CreateStreamFromFileCommand(Model));
    }


    /// <summary>
    /// Shares its route shape with GetTableColumns but sends a separate suggestions query returning
    /// TableColumnSuggestionDto items.
    /// </summary>
    [HttpGet("GetTableSuggestions/{tableName}/{datasource}")]
    public async Task<List<TableColumnSuggestionDto>> GetTableSuggestions(string tableName, Guid datasource)
    {
        return await _mediator.Send(new GetTableSuggestionsQuery (tableName,datasource));
    }
}
