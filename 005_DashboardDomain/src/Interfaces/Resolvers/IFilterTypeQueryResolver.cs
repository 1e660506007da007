using Dashboard.Domain.Models.Enums;
using Dashboard.Domain.Models.Filters;
using Dashboard.Dto.Filters;

namespace Dashboard.Domain.Interfaces.Resolvers
{
    /// <summary>
    /// Resolve takes values and keys already joined as strings plus the data source; ResolveHaving
    /// takes raw filter values. Resolve binds the values it uses in parameters.
    /// </summary>
    public interface IFilterTypeQueryResolver
    {
        public string Resolve(FilterDetailsDataDto filter, string values, string keys, DataSourceEnum dataSource, QueryParameters parameters);

        public string ResolveHaving(FilterDetailsDataDto filter, List<FilterValueDto> filtersValues);
    }
}
