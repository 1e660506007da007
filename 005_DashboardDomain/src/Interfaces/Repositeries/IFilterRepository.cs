/*
 * Asynchronous data access contract for filters: lookup by id, id list or stream, bulk insert,
 * delete, and reading the filters attached to components and controls.
 */
using Dashboard.Domain.Models.Components;
using Dashboard.Domain.Models.Controls;
using Dashboard.Domain.Models.Filters;

namespace Dashboard.Domain.Interfaces.Repositeries;

public interface IFilterRepository
{
    Task<Filter> GetById(Guid filterId);
    Task<List<Filter>> GetFiltersByStreamId(Guid streamId);
    Task InsertRange(List<Filter> filters);
    Task Delete(Filter value);
    Task<List<ComponentFilter>> GetComponentFilters(Guid componentId);
    Task<List<ControlFilter>> GetControlFilters(Guid controlId);
    Task<ControlFilter> GetControlFilterByComponentAndControlId(Guid filterId, Guid id);
    Task<List<ControlFilter>> GetControlFiltersByControlId(List<Guid> filterIds, Guid id);
    /// <summary>
    /// loadDynamicStream defaults to false, so the related stream is requested only when the caller
    /// asks for it.
    /// </summary>
    Task<List<Filter>> GetFilterByIds(List<Guid> filterIds, bool loadDynamicStream = false);
}
