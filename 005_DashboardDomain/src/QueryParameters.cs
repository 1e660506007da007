using Dashboard.Domain.Models.Enums;
using System.Collections.Generic;
using System.Linq;

namespace Dashboard.Domain
{
    /// <summary>
    /// The filter values a resolved where binds, by the names written in their place:
    /// @p0, @p1 ... on SQL Server and :p0, :p1 ... on Oracle.
    /// </summary>
    public class QueryParameters : List<KeyValuePair<string, object>>
    {
        private readonly string _prefix;

        public QueryParameters(DataSourceEnum dataSource)
        {
            _prefix = dataSource == DataSourceEnum.Oracle ? ":" : "@";
        }

        public string Bind(object value)
        {
            Add(new("p" + Count, value));
            return _prefix + this[^1].Key;
        }

        /// <summary>
        /// Binds each of the comma separated values: "a,b" gives "@p0,@p1".
        /// </summary>
        public string BindList(string values)
            => string.IsNullOrEmpty(values) ? "" : string.Join(",", values.Split(',').Select(Bind));

        /// <summary>
        /// Puts the bound value's name in place of token in condition, quotes around the token
        /// included: "Region = '[value]'" gives "Region = @p0".
        /// </summary>
        public string Replace(string condition, string token, string value)
        {
            var name = Bind(value);
            return condition.Replace($"'{token}'", name).Replace(token, name);
        }
    }
}
