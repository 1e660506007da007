/*
 * Exposes read-only control endpoints that fetch a single filter, the filters of a control's
 * components, or data for several filters. Each action passes its query-string and body values
 * unchanged into a MediatR query and wraps the result in a 200 response.
 */
using Dashboard.Dto.Controls;
using Dashboard.Dto.Filters;
using Dashboard.Service.Controls.Queries.GetControlData;
using Dashboard.Service.Controls.Queries.GetControlFiltersData;
using Dashboard.Service.Controls.Queries.GetFilter;
using MediatR;
using Microsoft.AspNetCore.Mvc;

namespace Dashboard.Api.Controllers;

[ApiController]
[Route("dashboardApi/[controller]")]
public class ControlController : ControllerBase
{
    private readonly IMediator _mediator;
    public ControlController(IMediator mediator)
    {
        _mediator = mediator;
    }

    [HttpGet("GetFilter")]
    public async Task<IActionResult> GetFilter(Guid ControlID,Guid FilterID,string OracleControlID,string UnitValue = "")
    {
        var response=await _mediator.Send(new GetFilterQuery(ControlID,FilterID, OracleControlID, UnitValue));
        return Ok(response);
    }
    [HttpGet("GetControlComponentsFilters")]
    public async Task<ActionResult<GetControlComponentsFiltersDto>> GetControlComponentsFilters(Guid Id)
    {
        var response=await _mediator.Send(new GetControlComponentsFiltersQuery(Id));
        return Ok(response);
    }
    [HttpPost("GetControlFiltersData")]
    public async Task<IActionResult> GetControlFiltersData(Guid ControlID, [FromBody]List<Guid> FilterIDs, string UnitValue = "")
    {
        var response=await _mediator.Send(new GetControlFiltersDataQuery(ControlID,FilterIDs, UnitValue));
        return Ok(response);
    }
}
