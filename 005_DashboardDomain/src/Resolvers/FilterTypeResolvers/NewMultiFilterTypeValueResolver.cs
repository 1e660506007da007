/*
 * Joins all SelectKeyValue entries into comma-separated strings, with the pair keys going to
 * Values and the pair values going to Keys. For example, pairs (1,"A") and (2,"B") give Keys "A,B"
 * and Values "1,2". A null list gives two empty strings.
 */
using System;
using System.Linq;
using Dashboard.Domain.Interfaces.Resolvers;
using Dashboard.Dto.Filters;

namespace Dashboard.Domain.Resolvers.FilterTypeResolvers;
public class NewMultiFilterTypeValueResolver : IFilterTypeValueResolver
{
    public (string Keys, string Values) Resolve(FilterValueDto filterValueDto)
    {
            Values = string.Join(",", filterValueDto.SelectKeyValue?.Select(x => x.Key) ?? Array.Empty<string>());
            Keys = string.Join(",", filterValueDto.SelectKeyValue?.Select(x => x.Value) ?? Array.Empty<string>());
            return (Keys, Values)!;
    }
    public string Keys { get; set; }
    public string Values { get; set; }
}
