/*
 * Contract for a component bound to a data source, which can return its query text and load its
 * data asynchronously for a request.
 */
using Dashboard.Domain.Interfaces.Strategies;
using Dashboard.Domain.Models;
using Dashboard.Domain.Models.Enums;
using Dashboard.Dto.DataRequest;

namespace Dashboard.Domain.Interfaces;

public interface IDataComponent
{
    DataSource DataSource { get; set; }
    DataSourceEnum DataSourceEnum { get; set; }
    string GetQuery();
    /// <summary>
    /// The resolver strategy is an argument, so the caller supplies it on each load.
    /// </summary>
    Task<object> GetData(DataComponentRequestDto dataComponentRequestDto, IDataResolverStrategy dataResolverStrategy);
    public bool IsQueryDependent { get; set; }
}
