/*
 * Returns a query's result rows as object arrays, with column names and display names, the query
 * text, a table count and an exception flag; the query text starts as an empty string rather than
 * null.
 */
using System.Collections.Generic;

namespace Dashboard.Dto.Database
{
    public class QueryRunnerDto
    {
        public List<object[]> Data { get; set; }
        public List<string> Headers { get; set; }
        public List<string> HeadersDisplayName { get; set; }
        public string Query { get; set; } = "";
        public int TableCount { get; set; }
        public bool IsException { get; set; }
    }
}
