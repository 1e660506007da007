using Dashboard.Domain.Interfaces;
using Dashboard.Domain.Interfaces.Repositeries;
using Dashboard.Domain.Interfaces.Strategies;
using Dashboard.Domain.Models.Enums;

namespace Dashboard.Domain.Models.Filters;

public class TextFilter : Filter, IFilterData
{
    public string ColumnName { get; set; }

    public FilterColumnTypeEnum ColumnType { get; set; }

    /// <summary>
    /// Always returns null: a text filter supplies no option data.
    /// </summary>
    public Task<object> GetData(IDynamicStreamRepository dynamicStreamRepository, IQueryRunnerStrategy queryRunnerStrategy)
    {
        return Task.FromResult<object>(null);
    }
}
