/*
 * Manages the filters of a dynamic stream: listing them, creating and updating text, date and
 * multi-select filters, and deleting a filter by id. Create and update accept a raw JSON object
 * and read its FilterType number to choose the filter kind. They then deserialize that same object
 * into the kind's DTO and send the matching MediatR command with the Guid from
 * HttpContext.GetUserGuid().
 */
using Dashboard.Dto.ApiResponse;
using Dashboard.Dto.Filters;
using Dashboard.Service.Filters.Commands.CreateDateFilter;
using Dashboard.Service.Filters.Commands.CreateMultiSelectFilter;
using Dashboard.Service.Filters.Commands.CreateTextFilter;
using Dashboard.Service.Filters.Commands.DeleteFilter;
using Dashboard.Service.Filters.Commands.UpdateDateFilter;
using Dashboard.Service.Filters.Commands.UpdateMultiSelectFilter;
using Dashboard.Service.Filters.Commands.UpdateTextFilter;
using Dashboard.Service.Filters.Queries.GetFiltersByDynamicStreamId;
using MediatR;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json.Linq;
using Dashboard.Shared;

namespace Dashboard.Api.Controllers;

[ApiController]
[Route("dashboardApi/[controller]")]
public class FilterController : ControllerBase
{
    private readonly IMediator _mediator;
    public FilterController(IMediator mediator)
    {
        _mediator = mediator;
    }
    /// <summary>
    /// The template requires both segments; the bool segment must parse as true or false, and it is
    /// passed as the query's second argument.
    /// </summary>
    [HttpGet("GetFiltersByDynamicStreamId/{dynamicStreamId:Guid}/{GetFiltersData:bool}")]
    public async Task<GetNewFiltersDetailsDto> GetFiltersByDynamicStreamId(Guid dynamicStreamId,bool GetFiltersData = false)
    {
        var filters = await _mediator.Send(new GetFiltersByDynamicStreamIdQuery(dynamicStreamId,GetFiltersData));

        return filters;
    }
    [HttpPost("CreateFilter")]
    public async Task<GuidDto> CreateFilter([FromBody] JObject model) {

        // FilterType picks which DTO the body becomes, so the same JObject must also hold that
        // type's own fields.
        var filterType = model.Value<int>("FilterType");

        // Casting an int to the enum does not check that the value is defined, so any number other
        // than the three handled values falls to default and throws.
        switch ( (NewFilterEnumDto)filterType ) {
            case NewFilterEnumDto.Text:
                return await _mediator.Send(new CreateTextFilterCommand(model.ToObject<NewTextFilterDto>(),HttpContext.GetUserGuid(), false));
            case NewFilterEnumDto.Date:
                return await _mediator.Send(new CreateDateFilterCommand(model.ToObject<NewDateFilterDto>(),HttpContext.GetUserGuid(), false));
            case NewFilterEnumDto.MultiSelect:
                return await _mediator.Send(new CreateMultiSelectFilterCommand(model.ToObject<NewMultiSelectFilterDto>(),HttpContext.GetUserGuid(), false));
            default:
                throw new Exception("Please choose a valid filter type");
        }
    }
    [HttpPost("UpdateFilter")]
    public async Task<BooleanDto> UpdateFilter([FromBody] JObject model) {
        // Dispatches the same way as CreateFilter, but each update command takes only the DTO and
        // the user Guid and returns a BooleanDto.
        var filterType = model.Value<int>("FilterType");

        switch ( (NewFilterEnumDto)filterType ) {
            case NewFilterEnumDto.Text:
                return await _mediator.Send(new UpdateTextFilterCommand(model.ToObject<NewTextFilterDto>(),HttpContext.GetUserGuid()));
            case NewFilterEnumDto.Date:
                return await _mediator.Send(new UpdateDateFilterCommand(model.ToObject<NewDateFilterDto>(),HttpContext.GetUserGuid()));
            case NewFilterEnumDto.MultiSelect:
                return await _mediator.Send(new UpdateMultiSelectFilterCommand(model.ToObject<NewMultiSelectFilterDto>(),HttpContext.GetUserGuid()));
            default:
                throw new Exception("Please choose a valid filter type");
        }
    }
    /// <summary>
    /// Expects the body to be a bare JSON string holding the filter Guid.
    /// </summary>
    [HttpPost("DeleteFilter")]
    public async Task<BooleanDto> DeleteFilter([FromBody] Guid filterId) =>
        await _mediator.Send(new DeleteFilterCommand(filterId));
}
