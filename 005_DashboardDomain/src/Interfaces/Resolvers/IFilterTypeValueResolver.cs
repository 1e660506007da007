/*
 * Contract that converts one filter value into key and value strings, which are also exposed as
 * settable properties.
 */
using Dashboard.Dto.Filters;

namespace Dashboard.Domain.Interfaces.Resolvers
{
    public interface IFilterTypeValueResolver
    {
        public (string Keys, string Values) Resolve(FilterValueDto filterValueDto);
        public string Keys { get; set; }
        public string Values { get; set; }
    }
}
