/*
 * Handles a user's dashboards: listing them, creating one seeded with a component, adding
 * components, and updating names and component configuration. Every action sends a MediatR request
 * carrying the Guid from HttpContext.GetUserGuid(). CreateDashboardWithComponent chains two
 * requests and feeds the id produced by the first into the second.
 */
using Dashboard.Dto.ApiResponse;
using Dashboard.Dto.Dashboard;
using Dashboard.Dto.DataRequest;
using Dashboard.Dto.Filters;
using Dashboard.Service.Dashboard.Commands.AddDashboardComponent;
using Dashboard.Service.Dashboard.Commands.CreateDashboard;
using Dashboard.Service.Dashboard.Commands.UpdateDashboard;
using Dashboard.Service.Dashboard.Queries.GetUserDashboards;
using MediatR;
using Microsoft.AspNetCore.Mvc;
using Dashboard.Shared;
using Microsoft.AspNetCore.Authorization;

namespace Dashboard.Api.Controllers;

[ApiController]
[Route("dashboardApi/[controller]")]
public class DashboardController : ControllerBase
{
    private readonly IMediator _mediator;
    public DashboardController(IMediator mediator)
    {
        _mediator = mediator;
    }
    
    [HttpGet("GetUserDashboards")]
    public async Task<List<DdlDto>> GetUserDashboards()
    {
        var response=await _mediator.Send(new GetUserDashboardsQuery(HttpContext.GetUserGuid()));
        return (response);
    }
    
    [HttpPost("CreateDashBoardWithComponent")]
    public async Task<ActionResult<BooleanDto>> CreateDashboardWithComponent([FromBody] CreateDashboardWithComponentDto model)
    {
        // The dashboard must exist before a component can be attached, so this create is awaited
        // first; its BooleanDto carries the new dashboard id as text in Message.
        var Dashboardresponse=await _mediator.Send(new CreateDashboardCommand(model.DashboardNameEn,model.DashboardNameAr,model.ComponentId,HttpContext.GetUserGuid(),model.ControlId));
        // Guid.Parse throws FormatException if Message does not hold a Guid, so a create that
        // reports no id stops the action here. Only this second response goes back to the client,
        // and the create's own result is not returned.
        var Dashboardcomponentresponse=await _mediator.Send(new AddDashboardComponentCommand(Guid.Parse(Dashboardresponse.Message),model.ComponentId,model.SwitchConfiguration,HttpContext.GetUserGuid(),model.ControlId));
        return Dashboardcomponentresponse;
    }
    [HttpPost("AddDashboardComponent")]
    public async Task<ActionResult<BooleanDto>> AddDashboardComponent([FromBody] AddDashboardComponentDto model)
    {
        var response=await _mediator.Send(new AddDashboardComponentCommand(model.DashboardId,model.ComponentId, model.SwitchConfiguration,HttpContext.GetUserGuid(),model.ControlId));
        return response;
    }
    [HttpPost("UpdateDashboard")]
    public async Task<ActionResult<BooleanDto>> UpdateDashboard([FromBody] UpdateDashboardDto Model)
    {
        var response=await _mediator.Send(new UpdateDashboardCommand(Model.Id,Model.NameEn,Model.NameAr,Model.ComponentConfiguration, HttpContext.GetUserGuid()));
        return response;
    }

    
}
