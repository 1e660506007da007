/*
 * Flattens a filter value's chosen key/value pairs into two comma-separated strings. For example,
 * pairs (1,A) and (2,B) give Keys "1,2" and Values "A,B".
 */
using Dashboard.Domain.Interfaces.Resolvers;
using Dashboard.Dto.Filters;
using System.Collections.Generic;

namespace Dashboard.Domain.Resolvers.FilterTypeResolvers;

public class AdvancedFilterTypeValueResolver : IFilterTypeValueResolver
{
    public string Keys { get; set; } = "";
    public string Values { get; set; } = "";

    public (string Keys, string Values) Resolve(FilterValueDto filterValueDto)
    {
        var selectedKeyValues = filterValueDto?.SelectKeyValue ?? new List<KeyValuePair<string, string>>();
        // Appends onto the instance's Keys and Values properties, so the result includes whatever
        // they held before this call.
        foreach (var item in selectedKeyValues)
        {
            Values += Values == "" ? item.Value : $",{item.Value}";
            Keys += Keys == "" ? item.Key : $",{item.Key}";
        }
        return (Keys, Values);
    }
}
