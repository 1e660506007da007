using Dashboard.Domain.Models.Components;
using Dashboard.Domain.Models.Enums;
using Dashboard.Dto.Filters;
using Dashboard.Dto.Filters.AdvancedFilters;

namespace Dashboard.Domain.Interfaces.Resolvers
{
    public interface IFilterResolver
    {
        /// <summary>
        /// Returns the where, select and having with the filter values they bind; advancedFilter
        /// defaults to null, so plain filter calls may omit it.
        /// </summary>
        public Task<(string Where, List<string> Select, string Having, QueryParameters Parameters)> Resolve(Component component, List<FilterValueDto> filtersValues, DataSourceEnum dataSource, AdvancedFilterDto advancedFilter = null);
    }
}
