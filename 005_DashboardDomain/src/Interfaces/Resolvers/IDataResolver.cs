/*
 * Contract for resolving a component's data from a DTO, and for checking whether its query is
 * valid given filters, archiving flag, unit value, sorting and optional paging.
 */
using Dashboard.Dto.Filters;
using System.Linq.Expressions;

namespace Dashboard.Domain.Interfaces.Resolvers
{
    public interface IDataResolver
    {
        public Task<object> Resolve(GetDataResolverDto getDataResolverDto);
        public Task<bool> ValidateQuery(IDataComponent item, List<FilterValueDto> filters, bool isArchiving, int? oracleControlId, string unitValue, string sortedColumn,
        string sortedDir, int? pageNumber, int? pageSize);
    }
}
