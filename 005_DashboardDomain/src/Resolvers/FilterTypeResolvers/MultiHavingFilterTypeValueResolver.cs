/*
 * Turns a submitted filter value into comma-joined keys and values, preferring SelectKeyValue
 * pairs and falling back to the first raw value. Results are also stored in the Keys and Values
 * properties.
 */
using System.Linq;
using Dashboard.Domain.Interfaces.Resolvers;
using Dashboard.Dto.Filters;


namespace Dashboard.Domain.Resolvers.FilterTypeResolvers;
public class MultiHavingFilterTypeValueResolver : IFilterTypeValueResolver
{
    public (string Keys, string Values) Resolve(FilterValueDto filterValueDto)
    {
        if (filterValueDto.SelectKeyValue != null && filterValueDto.SelectKeyValue.Count > 0)
        {
            Values = string.Join(",", filterValueDto.SelectKeyValue?.Select(x => x.Value));
            Keys = string.Join(",", filterValueDto.SelectKeyValue?.Select(x => x.Key));
            return (Keys, Values)!;
        }

        // In the fallback, Keys is returned as it already stands on this instance: null when
        // fresh, or whatever an earlier call stored.
        if (filterValueDto.Values != null && filterValueDto.Values.Any())
        {
            Values = filterValueDto.Values.FirstOrDefault();
            return (Keys, Values)!;
        }
        return (null!, null!);
    }
    public string Keys { get; set; }
    public string Values { get; set; }

   
}
