/*
 * Returns the first raw value as Values, or null when the DTO or its list is null or empty. Keys
 * is not assigned in this class.
 */
using System.Linq;
using Dashboard.Domain.Interfaces.Resolvers;
using Dashboard.Dto.Filters;

namespace Dashboard.Domain.Resolvers.FilterTypeResolvers;

public class OtherFilterTypeValueResolver: IFilterTypeValueResolver
{
    public (string Keys, string Values) Resolve(FilterValueDto filterValueDto)
    {
        Values = filterValueDto?.Values?.FirstOrDefault();
        return (Keys, Values)!;
    }

    public string Keys { get; set; }
    public string Values { get; set; }
}
