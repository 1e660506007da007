/*
 * A stored SQL query for loading filter options, with its condition text, select keyword, filter
 * column, data source and a query-dependent flag.
 */
using Dashboard.Domain.Interfaces;
using Dashboard.Domain.Interfaces.Strategies;
using Dashboard.Domain.Models.Enums;
using Dashboard.Dto.DataRequest;

namespace Dashboard.Domain.Models.Filters;

public class FilterQuery : Entity, IDataComponent
{
    public string Name { get; set; }

    public string Query { get; set; }
    
    public string QueryCondition { get; set; }

    public DataSourceEnum DataSourceEnum { get; set; }

    public string SelectKeyword { get; set; }
    
    public string FilterColumn { get; set; }

    public bool IsQueryDependent { get; set; }
    public DataSource DataSource { get; set; }

    public async Task<object> GetData(DataComponentRequestDto dataComponentRequestDto, IDataResolverStrategy dataResolverStrategy)
    {
        // Hands this object to the resolver chosen for its runtime type, with the request's filter
        // values and control id. It passes false for archiving and, unlike WidgetComponent, no
        // unit value or advanced filter.
        return await dataResolverStrategy.Create(GetType()).Resolve(new GetDataResolverDto(this, dataComponentRequestDto.FilterValues, false, dataComponentRequestDto.OracleControlId));
    }

    /// <summary>
    /// The explicit interface member returns Query unchanged.
    /// </summary>
    string IDataComponent.GetQuery()
    {
        return Query;
    }
}
