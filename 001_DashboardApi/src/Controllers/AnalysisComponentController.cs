/*
 * Exposes HTTP endpoints for creating, duplicating, updating, deleting and reading analysis
 * components under dashboardApi/AnalysisComponent. Each action maps its route values or JSON body
 * onto one MediatR command or query and returns whatever that handler yields. No logic or state
 * lives here beyond the injected mediator.
 */
using Dashboard.Dto.ApiResponse;
using Dashboard.Dto.AnalysisComponent;
using Dashboard.Dto.Controls;
using Dashboard.Service.StreamAnalysisComponent.Commands.CreateAnalysisComponent;
using Dashboard.Service.StreamAnalysisComponent.Commands.DeleteAnalysisComponent;
using Dashboard.Service.StreamAnalysisComponent.Commands.DuplicateAnalysisComponent;
using Dashboard.Service.StreamAnalysisComponent.Commands.UpdateAnalysisComponent;
using Dashboard.Service.StreamAnalysisComponent.Queries.GetAnalysisComponent;
using Dashboard.Service.StreamAnalysisComponent.Queries.GetAnalysisControlByComponentId;
using Dashboard.Service.StreamAnalysisComponent.Queries.GetStreamAnalysisComponents;
using MediatR;
using Microsoft.AspNetCore.Mvc;

namespace Dashboard.Api.Controllers;

[ApiController]
[Route("dashboardApi/[controller]")]
public class AnalysisComponentController : ControllerBase
{
    /// <summary>
    /// The only state in the controller; each action sends one request through it and awaits the
    /// handler that MediatR resolves for that request type.
    /// </summary>
    private readonly IMediator _mediator;

    public AnalysisComponentController(IMediator mediator)
    {
        _mediator = mediator;
    }

    /// <summary>
    /// Only DynamicStreamId, NameAr, NameEn and ChartType are taken from the body and forwarded to
    /// the command.
    /// </summary>
    [HttpPost("CreateAnalysisComponent")]
    public async Task<AnalysisComponentDto> CreateAnalysisComponent([FromBody] CreateAnalysisComponentDto model) =>
        await _mediator.Send(new CreateAnalysisComponentCommand(model.DynamicStreamId, model.NameAr, model.NameEn,
            model.ChartType));

    /// <summary>
    /// Argument order matters here: the English name comes first, then the Arabic name, then the id
    /// of the component being copied.
    /// </summary>
    [HttpPost("DuplicateAnalysisComponent")]
    public async Task<AnalysisComponentDto> DuplicateAnalysisComponent(
        [FromBody] DuplicateAnalysisComponentDto model) =>
        await _mediator.Send(new DuplicateAnalysisComponentQuery(model.NameEn, model.NameAr, model.ComponentId));

    [HttpPost("UpdateAnalysisComponent")]
    public async Task<AnalysisComponentDto> UpdateAnalysisComponent(
        [FromBody] AnalysisComponentDetailsDto analysisComponent) =>
        await _mediator.Send(new UpdateAnalysisComponentCommand(analysisComponent));

    /// <summary>
    /// The body is a bare JSON string holding the Guid, not an object; it is handed to the delete
    /// command and the result comes back as a BooleanDto.
    /// </summary>
    [HttpPost("DeleteAnalysisComponent")]
    public async Task<BooleanDto> DeleteAnalysisComponent([FromBody] Guid streamID) =>
        await _mediator.Send(new DeleteAnalysisComponentCommand(streamID));

    /// <summary>
    /// The :Guid constraint means a segment that is not a Guid matches no route, so such a request
    /// gets 404 without reaching the handler; the same holds for the two routes below.
    /// </summary>
    [HttpGet("GetStreamAnalysisByStreamId/{streamID:Guid}")]
    public async Task<List<AnalysisComponentDto>> GetStreamAnalysisByStreamId(Guid streamID) =>
        await _mediator.Send(new GetStreamAnalysisComponentsQuery(streamID));

    [HttpGet("GetStreamAnalysisByComponentId/{ID:Guid}")]
    public async Task<AnalysisComponentDetailsDto> GetStreamAnalysisByComponentId(Guid ID) =>
        await _mediator.Send(new GetAnalysisByComponentIdQuery(ID));

    [HttpGet("GetAnalysisControlByComponentId/{ID:Guid}")]
    public async Task<ControlWithComponentsDto> GetAnalysisControlByComponentId(Guid ID) =>
        await _mediator.Send(new GetAnalysisControlByComponentIdQuery(ID));
}
