using Dashboard.Domain.Models.Components;
using Dashboard.Domain.Models.Enums;
using Dashboard.Dto.Filters;
using Dashboard.Dto.Filters.AdvancedFilters;

namespace Dashboard.Domain.Interfaces.Resolvers
{
    public interface IFilterResolver
    {
        /// <summary>
        /// Returns an unnamed three-part tuple; advancedFilter defaults to null, so plain filter
        /// calls may omit it.
        /// </summary>
        public Task<(string Where, List<string> Select, string Having)> Resolve(Component component, List<FilterValueDto> filtersValues, DataSourceEnum dataSource, AdvancedFilterDto advancedFilter = null);
    }
}
