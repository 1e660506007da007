/*
 * Asynchronous data access contract for controls and the components they hold. It covers listing,
 * lookup by id, marking a control inactive, and fetching several kinds of component scoped to a
 * control.
 */
using Dashboard.Domain.Interfaces.Resolvers;
using Dashboard.Domain.Models.Components;
using Dashboard.Domain.Models.Controls;
using Dashboard.Dto.DataRequest;
using Newtonsoft.Json.Linq;

namespace Dashboard.Domain.Interfaces.Repositeries;

public interface IControlRepository
{
    Task<List<Control>> All();
    Task<List<Control>> GetControls();
    /// <summary>
    /// loadComponents defaults to false, so callers must ask for components explicitly.
    /// </summary>
    Task<Control> GetById(Guid id, bool loadComponents = false);
    /// <summary>
    /// Component lookups take both the component id and the id of the owning control.
    /// </summary>
    Task<Component> GetComponentById(Guid componentId, Guid controlId);
    Task<bool> SetControlAsInActive(Guid controlId);
    public Task<AnalysisComponent> GetAnalysisComponentById(Guid componentId, Guid controlId);
    public Task<List<AnalysisComponent>> GetAnalysisComponentsByStreamId(Guid requestStreamId);
    Task<Dashboard.Domain.Models.Widgets.WidgetComponent> GetWidgetComponentById(Guid componentId, Guid controlId);
}
