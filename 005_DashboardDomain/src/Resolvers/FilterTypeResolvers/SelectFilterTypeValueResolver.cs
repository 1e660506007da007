/*
 * Uses the key of the first SelectKeyValue pair as Values, but only when that pair's value isn't
 * blank. Otherwise Values keeps its earlier content, and Keys is not assigned in this class.
 */
using Dashboard.Domain.Interfaces.Resolvers;
using Dashboard.Dto.Filters;

namespace Dashboard.Domain.Resolvers.FilterTypeResolvers;

public class SelectFilterTypeValueResolver: IFilterTypeValueResolver
{
    public (string Keys, string Values) Resolve(FilterValueDto filterValueDto)
    {
        if (!string.IsNullOrWhiteSpace(filterValueDto?.SelectKeyValue?.FirstOrDefault().Value))
        {
           Values = filterValueDto.SelectKeyValue[0].Key;
        }
        return (Keys, Values)!;
    }
    public string Keys { get; set; }
    public string Values { get; set; }
}
