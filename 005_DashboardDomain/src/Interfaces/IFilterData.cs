/*
 * Contract for objects that load filter data asynchronously, with the caller supplying the stream
 * repository and the query runner strategy.
 */
using Dashboard.Domain.Interfaces.Repositeries;
using Dashboard.Domain.Interfaces.Strategies;
using Dashboard.Domain.Models;

namespace Dashboard.Domain.Interfaces;

public interface IFilterData
{
    Task<object> GetData(IDynamicStreamRepository dynamicStreamRepository, IQueryRunnerStrategy queryRunnerStrategy);
}
