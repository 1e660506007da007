/*
 * Exposes saved-filter endpoints under dashboardApi/SavedFilter. Each action wraps its route or
 * body input, together with the value HttpContext.GetUserGuid() yields, into one MediatR request
 * and returns that handler's result unchanged. The only state is the injected mediator, so all
 * filter logic lives in the handlers.
 */
using Dashboard.Dto.ApiResponse;
using Dashboard.Dto.SavedFilters;
using Dashboard.Service.SavedFilters.Commands.AddSavedFilter;
using Dashboard.Service.SavedFilters.Commands.DeleteSavedFilter;
using Dashboard.Service.SavedFilters.Queries.GetSavedTableFilter;
using Dashboard.Shared;
using MediatR;
using Microsoft.AspNetCore.Mvc;

namespace Dashboard.Api.Controllers;

[ApiController]
[Route("dashboardApi/[controller]")]
public class SavedFilterController : ControllerBase
{
    private readonly IMediator _mediator;
    public SavedFilterController(IMediator mediator)
    {
        this._mediator = mediator;
    }

    /// <summary>
    /// The :bool constraint means a segment like "yes" fails route matching instead of reaching the
    /// action.
    /// </summary>
    [HttpGet("GetSavedFilter/{Id}/{IsAdvancedFilter:bool}")]
    public async Task<List<SavedFilterDto>> GetTableSavedFilter(Guid Id , bool IsAdvancedFilter)
    {
        return await _mediator.Send(new GetSavedFilterQuery(HttpContext.GetUserGuid(), Id,IsAdvancedFilter));
    }
    [HttpPost("NewSavedFilter")]
    public async Task<SavedFilterDto> NewSavedTableFilter([FromBody]NewSavedFilterDto model)
    {

        return await _mediator.Send(new AddSavedFilterCommand(this.HttpContext.GetUserGuid(), model));
    }

    /// <summary>
    /// Deletion is a POST whose target id is read from the GuidDto body's Guid property.
    /// </summary>
    [HttpPost("DeleteSavedFilter")]
    public async Task<BooleanDto> DeleteSavedTableFilter([FromBody] GuidDto model)
    {
        return await _mediator.Send(new DeleteSavedFilterCommand(HttpContext.GetUserGuid(), model.Guid));
    }
}
