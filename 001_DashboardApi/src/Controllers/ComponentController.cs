/*
 * Serves chart data for one component by packing the posted filter values and query-string options
 * into a DataComponentRequestDto and sending it as a GetChartDataQuery through MediatR.
 */
using Dashboard.Dto.DataRequest;
using Dashboard.Dto.Filters;
using Dashboard.Service.Components.Queries;
using MediatR;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace Dashboard.Api.Controllers;

[ApiController]
[Route("dashboardApi/[controller]")]
[AllowAnonymous]
public class ComponentController : ControllerBase
{
    private readonly IMediator _mediator;
    public ComponentController(IMediator mediator)
    {
        _mediator = mediator;
    }
    [HttpPost("GetChartData")]
    public async Task<ActionResult<ComponentDataDto>>  GetFullQuery([FromBody] List<FilterValueDto> filterValues, [FromQuery] Guid componentId,string UnitValue = "", int OracleControlID = 0,Guid controlId=new Guid()) 
    {
        var model=new DataComponentRequestDto()
        {
            FilterValues = filterValues,
            ComponentId = componentId,
            UnitValue =UnitValue,
            OracleControlId=OracleControlID,
            controlId=controlId
            
        };
        var response=await _mediator.Send(new GetChartDataQuery(model));
        return response;
    }
}
