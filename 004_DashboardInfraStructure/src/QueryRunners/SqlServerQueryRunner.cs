/*
 * Runs SQL Server queries for dashboard components and builds T-SQL fragments for them. Each
 * execution method opens its own SqlConnection and binds the caller's name/value parameters.
 * Results come back as a QueryRunnerDto, a DataTable, mapped objects or per-row dictionaries. Run
 * executes a multi-statement query one statement at a time, taking a row count from the earlier
 * statements and the rows from the last. The generator methods only build strings, and each Add
 * variant appends its fragment, after a space, to a query passed by ref.
 */
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.Globalization;
using Dashboard.Domain.Interfaces;
using Dashboard.Domain.Interfaces.Resolvers;
using Dashboard.Domain.Models;
using Dashboard.Domain.Models.Enums;
using Dashboard.Dto.Database;
using Dashboard.Dto.Filters;
using Microsoft.Data.SqlClient;
using Microsoft.Extensions.Logging;

namespace Dashboard.InfraStructure.QueryRunners;

public class SqlServerQueryRunner : IQueryRunner
{
    private ILogger<SqlServerQueryRunner> _logger;

    public SqlServerQueryRunner(ILogger<SqlServerQueryRunner> logger)
    {
        _logger = logger;
    }

    /// <summary>
    /// Delegates to the DataSource overload with the component's data source, so item and
    /// item.DataSource must be non-null.
    /// </summary>
    public async Task<QueryRunnerDto> Run(IDataComponent item, List<FilterValueDto> filters,
        string finalQuery, string unitValue, int timeOut = 0, List<KeyValuePair<string, object>> parameters = null)
    {
        return await Run(item.DataSource, filters, finalQuery, unitValue, timeOut, parameters);
    }

    /// <summary>
    /// Checks that finalQuery parses by wrapping it in SET PARSEONLY ON/OFF, so SQL Server compiles
    /// the text without running it; filters and unitValue are not used.
    /// </summary>
    public async Task<bool> Validate(IDataComponent item, List<FilterValueDto> filters, string finalQuery,
        string unitValue)
    {
        await using (var connection =
               new SqlConnection(item.DataSource.ConnectionString.Replace("Demo_TEST", "Channels_DEMO2",
                   StringComparison.OrdinalIgnoreCase) + ";TrustServerCertificate=True"))
        {
            string query = @"SET PARSEONLY ON;
        " + finalQuery + @"
        SET PARSEONLY OFF; ";
            using (var command = new SqlCommand(query, connection))
            {
                // Any failure, whether opening the connection or parsing, is logged and reported
                // as false rather than thrown; reaching the reader means the batch parsed.
                try
                {
                    await connection.OpenAsync();
                    await using (var reader = await command.ExecuteReaderAsync())
                    {
                        return true;
                    }
                }
                catch (Exception exception)
                {
                    _logger.LogError(exception.Message);
                    return false;
                }
            }
        }
    }

    /// <summary>
    /// Reads result column names and .NET types without fetching rows: CommandBehavior.SchemaOnly
    /// returns only metadata, and each schema-table row yields its ColumnName and DataType; a
    /// missing schema table gives an empty list.
    /// </summary>
    public async Task<List<(string ColumnName, Type Type)>> GetColumns(string finalQuery, string connectionString)
    {
        if (!connectionString.Contains("Encrypt=false;"))
            connectionString += ";Encrypt=false;";
        var columns = new List<(string ColumnName, Type Type)>();
        await using (var conn = new SqlConnection(connectionString))
        {
            conn.Open();
            await using (var cmd = new SqlCommand(finalQuery, conn))
            using (var reader =
                   cmd.ExecuteReader(CommandBehavior.SchemaOnly))
            {
                foreach (DataRow row in (await reader.GetSchemaTableAsync() ?? new DataTable()).Rows)
                {
                    columns.Add((ColumnName: row.Field<string>("ColumnName"), Type: row.Field<Type>("DataType")));
                }

                return columns;
            }
        }
    }

    /// <summary>
    /// Executes the batch statement by statement, each on a fresh connection with the same
    /// parameters and timeout. Every statement before the last must return a first row whose first
    /// cell parses as an int; that value becomes TableCount, and a later one overwrites an earlier
    /// one. For example, "SELECT COUNT(*) FROM t; SELECT * FROM t ORDER BY id OFFSET 0 ROWS FETCH
    /// NEXT 10 ROWS ONLY" gives TableCount from the count and Data with up to 10 rows. An empty
    /// query yields an empty QueryRunnerDto.
    /// </summary>
    public async Task<QueryRunnerDto> Run(DataSource dataSource, List<FilterValueDto> filters,
        string finalQuery, string unitValue, int timeOut = 0, List<KeyValuePair<string, object>> parameters = null)
    {
        _logger.LogInformation(finalQuery);
        // Only semicolons outside quoted literals split; empty statements (after a trailing one) are skipped.
        string[] queries = System.Text.RegularExpressions.Regex.Split(finalQuery, ";(?=(?:[^']*'[^']*')*[^']*$)").Where(q => !string.IsNullOrWhiteSpace(q)).ToArray();
        int queriesCount = queries.Count();
        var queryRunnerDto = new QueryRunnerDto();
        for (int i = 0; i < queries.Length; i++)
        {
            string query = queries[i];
            await using (var conn =
                   new SqlConnection(dataSource.ConnectionString.Replace("Demo_TEST", "Channels_DEMO2",
                       StringComparison.OrdinalIgnoreCase) + ";TrustServerCertificate=True"))
            {
                await using (var command = new SqlCommand(query, conn))
                {
                    // A timeout of 0 or less keeps the SqlCommand default.
                    if (timeOut > 0)
                        command.CommandTimeout = timeOut;
                    // Null parameters mean none; null values are sent as DBNull.Value, since
                    // ADO.NET treats a null Value as an unsupplied parameter.
                    foreach (var param in parameters ?? new())
                        command.Parameters.AddWithValue(param.Key, param.Value ?? DBNull.Value);
                    conn.Open();
                    DataTable dt = new DataTable();
                    using (SqlDataAdapter adapter = new SqlDataAdapter(command))
                    {
                        // Fill is synchronous, so it runs on the thread pool to keep this method
                        // awaitable.
                        await Task.Run(() => adapter.Fill(dt));
                        if (i == queriesCount - 1)
                        {
                            var data = dt.AsEnumerable()
                                .Select(x => x.ItemArray).ToList();
                            queryRunnerDto.Data = data.ToList();
                            queryRunnerDto.Headers = dt.Columns.Cast<DataColumn>()
                                .Select(x => x.ColumnName).ToList();
                            // Headers keep the raw column names, while display names swap the
                            // UNITVALUEKEYWORD placeholder for unitValue. So a column "Sales
                            // UNITVALUEKEYWORD" with unitValue "USD" shows as "Sales USD".
                            queryRunnerDto.HeadersDisplayName =
                                queryRunnerDto.Headers.Select(h => h.Replace("UNITVALUEKEYWORD", unitValue)).ToList();
                        }
                        else
                        {
                            // Rows[0] throws when the statement returns no rows, and a null first
                            // cell becomes an empty string that int.Parse rejects.
                            queryRunnerDto.TableCount = int.Parse(dt.Rows[0].ItemArray[0]?.ToString() ?? string.Empty);
                        }

                        conn.Close();
                    }
                }
            }
        }

        return queryRunnerDto;
    }

    /// <summary>
    /// Runs the whole query as one batch into a DataTable and logs the query text and elapsed
    /// milliseconds; an empty or null query returns an empty table without connecting.
    /// </summary>
    public async Task<DataTable> ExcuteQueryDataTable(string finalQuery, string connectionString,
        List<KeyValuePair<string, object>> parameters)
    {
        if (string.IsNullOrEmpty(finalQuery))
            return new DataTable();
        var timer = Stopwatch.StartNew();
        timer.Start();
        await using (var conn = new SqlConnection(connectionString))
        {
            await using (var command = new SqlCommand(finalQuery, conn))
            {
                _logger.LogInformation("Executing Query: {finalQuery}", finalQuery);

                foreach (var param in parameters)
                {
                    command.Parameters.Add(new SqlParameter { ParameterName = param.Key });
                    command.Parameters[param.Key].Value = param.Value;
                }

                await conn.OpenAsync();
                DataTable dt = new DataTable();
                using (SqlDataAdapter adapter = new SqlDataAdapter(command))
                {
                    await Task.Run(() => adapter.Fill(dt));
                    timer.Stop();
                    _logger.LogInformation("Query Executed in {time} ms", timer.ElapsedMilliseconds);
                    await conn.CloseAsync();
                    return dt;
                }
            }
        }
    }

    /// <summary>
    /// Maps each row with OracleQueryRunner.MapToObject&lt;T&gt; through the shared ReadRows loop.
    /// </summary>
    public Task<List<T>> ExcuteQueryTemp<T>(string finalQuery, string connectionString,
        List<KeyValuePair<string, object>> parameters) where T : new()
        => ReadRows(finalQuery, connectionString, parameters, OracleQueryRunner.MapToObject<T>);

    /// <summary>
    /// Returns one dictionary per row keyed by column name; when two columns share a name, the
    /// later column's value overwrites the earlier one.
    /// </summary>
    public Task<List<Dictionary<string, object>>> ExcuteQuery(string finalQuery, string connectionString,
        List<KeyValuePair<string, object>> parameters)
        => ReadRows(finalQuery, connectionString, parameters, reader =>
        {
            Dictionary<string, object> row = new();
            for (int i = 0; i < reader.FieldCount; i++)
                row[reader.GetName(i)] = reader.GetValue(i);
            return row;
        });

    /// <summary>
    /// Opens a connection, binds parameters with null mapped to DBNull.Value, and calls map once
    /// per row while the reader is positioned on it, so map must copy what it needs before the next
    /// ReadAsync. An empty or null query returns an empty list without connecting.
    /// </summary>
    private static async Task<List<T>> ReadRows<T>(string finalQuery, string connectionString,
        List<KeyValuePair<string, object>> parameters, Func<SqlDataReader, T> map)
    {
        List<T> model = new();
        if (string.IsNullOrEmpty(finalQuery))
            return model;
        await using var conn = new SqlConnection(connectionString);
        await using var command = new SqlCommand(finalQuery, conn);
        foreach (var param in parameters)
            command.Parameters.AddWithValue(param.Key, param.Value ?? DBNull.Value);
        await conn.OpenAsync();
        await using var reader = await command.ExecuteReaderAsync();
        while (await reader.ReadAsync())
            model.Add(map(reader));
        return model;
    }

    /// <summary>
    /// Reads every remaining row into object arrays. A field that fails to read is logged and
    /// stored as an empty string. A failure while advancing stops reading and returns the rows
    /// gathered so far with the flag set to true.
    /// </summary>
    private async Task<KeyValuePair<IEnumerable<object[]>, bool>> ReadAsync(DbDataReader reader)
    {
        var model = new List<object[]>();
        var values = new List<object>();
        var fieldCount = reader.FieldCount;
        var isException = false;
        try
        {
            while (await reader.ReadAsync().ConfigureAwait(false))
            {
                values.Clear();
                for (int i = 0; i < fieldCount; i++)
                {
                    try
                    {
                        values.Add(reader.GetValue(i));
                    }
                    catch (Exception ex)
                    {
                        _logger.LogError(ex.Message);
                        values.Add("");
                    }
                }

                // ToArray copies the reused values buffer, so each stored row is unaffected by the
                // next Clear.
                model.Add(values.ToArray());
            }
        }
        catch (Exception ex)
        {
            _logger.LogError(ex.Message);
            isException = true;
        }

        return new KeyValuePair<IEnumerable<object[]>, bool>(model, isException);
    }

    #region Sql Syntax Generators

    public string GenerateTopStatement(int NumberOfRows)
    {
        return $"SELECT TOP {NumberOfRows}";
    }

    /// <summary>
    /// Replaces only the first case-insensitive "select", so "select a from t" with 10 becomes
    /// "SELECT TOP 10 a from t"; later SELECTs, such as in subqueries, are untouched.
    /// </summary>
    public void AddTopStatement(ref string Query, int NumberOfRows)
    {
        Query = new System.Text.RegularExpressions.Regex("select", System.Text.RegularExpressions.RegexOptions.IgnoreCase).Replace(Query, GenerateTopStatement(NumberOfRows), 1);
    }

    /// <summary>
    /// Builds an expression that turns a date column into a text key. Hourly gives
    /// year-month-day:hour, Day gives year-month-day, Week gives year-month plus a computed week
    /// index, Month gives year-month, and Year gives the year alone. Format '0#' pads month, day
    /// and hour to two digits, so month 3 shows as 03. Unknown groupings throw ArgumentException.
    /// </summary>
    public string GenerateDateGroupingFormatStatement(string ColumnName, DateGroupingEnum DateGrouping)
    {
        string value = DateGrouping switch
        {
            DateGroupingEnum.Hourly =>
                $"concat (DATEPART(YEAR, {ColumnName}), '-', format(DATEPART(month, {ColumnName}),'0#'), '-' , format(DATEPART(day, {ColumnName}),'0#'), ':', format(DATEPART(HOUR, {ColumnName}), '0#'))",

            DateGroupingEnum.Day =>
                $"concat (concat (DATEPART(YEAR, {ColumnName}), '-'), concat (concat (format(DATEPART(month, {ColumnName}),'0#'), '-') , format(DATEPART(day, {ColumnName}),'0#')))",

            DateGroupingEnum.Week =>
                $"concat (concat (DATEPART(YEAR, {ColumnName}), '-'), concat (concat (format(DATEPART(month, {ColumnName}),'0#'), '-') , datediff(ww,datediff(d,0,dateadd(m,datediff(m,7,{ColumnName}),0))/7*7,dateadd(d,-1,{ColumnName}))+1))",

            DateGroupingEnum.Month =>
                $"concat (DATEPART(YEAR, {ColumnName}), '-', format(DATEPART(month, {ColumnName}),'0#'))",

            DateGroupingEnum.Year =>
                "DATEPART(YEAR, " + ColumnName + ")",

            _ => throw new ArgumentException()
        };
        // The CASE keeps NULL dates NULL, since SQL Server's CONCAT treats NULL arguments as empty
        // strings and would otherwise yield a key of separators only.
        return $"Case WHEN {ColumnName} IS NOT NULL THEN {value} ELSE NULL END";

    }

    public void AddDateGroupingFormatStatement(ref string Query, string ColumnName,
        DateGroupingEnum DateGrouping)
    {
        Query += " " + GenerateDateGroupingFormatStatement(ColumnName, DateGrouping);
    }

    public string GenerateAggregateFunctionStatement(string ColumnName, MeasureCalculationEnum AggregateFunction)
    {
        string output = AggregateFunction switch
        {
            MeasureCalculationEnum.Avg => "AVG (" + ColumnName + ")",
            MeasureCalculationEnum.Count => "COUNT (" + ColumnName + ")",
            MeasureCalculationEnum.Sum => "SUM (" + ColumnName + ")",
            MeasureCalculationEnum.CountDistinct => "COUNT (DISTINCT " + ColumnName + ")",
            _ => throw new ArgumentException()
        };
        return output;
    }

    public void AddAggregateFunctionStatement(ref string Query, string ColumnName,
        MeasureCalculationEnum AggregateFunction)
    {
        Query += " " + GenerateAggregateFunctionStatement(ColumnName, AggregateFunction);
    }

    public string GenerateRoundFunction(string ColumnName, int Precision)
    {
        return $"ROUND({ColumnName}, {Precision})";
    }

    public void GenerateRoundFunction(ref string Query, string ColumnName, int Precision)
    {
        Query += " " + GenerateRoundFunction(ColumnName, Precision);
    }

    public string GenerateColumnName(string ColumnName)
    {
        return "[" + ColumnName + "]";
    }

    public string GetColumnDateComponent(string ColumnName)
        => $"CAST({ColumnName} as date)";

    /// <summary>
    /// Turns a key from GenerateDateGroupingFormatStatement back into a datetime. Month keys get
    /// "-1" and Year keys "-1-1" appended, so YYYY-MM becomes YYYY-MM-1, which CONVERT style 120
    /// reads in yyyy-mm-dd form. Day and Week pass the column through unchanged, and Hourly or
    /// other values throw ArgumentException.
    /// </summary>
    public string GetColumnDateComponent(string ColumnName, DateGroupingEnum DateGrouping)
    {
        string value = DateGrouping switch
        {
            DateGroupingEnum.Day => ColumnName ?? "",
            DateGroupingEnum.Week => ColumnName ?? "",
            DateGroupingEnum.Month => "concat(" + ColumnName + ",'-1')",
            DateGroupingEnum.Year => "concat(" + ColumnName + ",'-1-1')",
            _ => throw new ArgumentException()
        };
        return $"CONVERT(datetime, Case WHEN {ColumnName} IS NOT NULL THEN {value} ELSE NULL END, 120)";
    }

    /// <summary>
    /// Trims the value and doubles each single quote so it stays one literal: " O'x " becomes
    /// CAST('O''x' as date); a null Value throws.
    /// </summary>
    public string GenerateDateComponentFromStringValue(string Value)
        => $"CAST('{Value.Trim().Replace("'", "''")}' as date)";

    /// <summary>
    /// Text values are quoted with inner quotes doubled, and Number values must pass
    /// NumericLiteral. So Text ["a", "b'c"] gives col IN('a','b''c'), and a null text value becomes
    /// ''. Other column types throw ArgumentException.
    /// </summary>
    public string GenerateInCondition(string ColumnName, FilterColumnTypeEnum ColumnType,
        List<string> ComparisonValues)
    {
        List<string> values = ColumnType switch
        {
            FilterColumnTypeEnum.Text => ComparisonValues.Select(x => "'" + x?.Replace("'", "''") + "'").ToList(),
            FilterColumnTypeEnum.Number => ComparisonValues.Select(NumericLiteral).ToList(),
            _ => throw new ArgumentException()
        };
        return $"{ColumnName} IN({string.Join(",", values)})";
    }

    /// <summary>
    /// Accepts sign, decimal point and exponent in the invariant culture but no thousands
    /// separators, so "1e3" passes while "1,000" throws; the trimmed original text is emitted, not
    /// a reformatted number.
    /// </summary>
    private static string NumericLiteral(string value)
    {
        if (!decimal.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out _))
            throw new ArgumentException($"'{value}' is not a numeric value.");
        return value.Trim();
    }

    public string StringEmptyValue(bool IsEmpty)
    {
        // Returns only the comparison half, to be placed after a column expression, as in "col =
        // ''".
        return IsEmpty ? $"= ''" : $"!= ''";
    }

    public void AddPagination(ref string Query, int Offset, int PageSize)
    {
        Query += " " + GeneratePaginationStatement(Offset, PageSize);
    }

    /// <summary>
    /// SQL Server accepts OFFSET ... FETCH only after an ORDER BY, so the query must already end
    /// with one; Offset counts skipped rows, not pages.
    /// </summary>
    public string GeneratePaginationStatement(int Offset, int PageSize)
    {
        return $"OFFSET {Offset} ROWS FETCH NEXT {PageSize} ROWS ONLY";
    }

    #endregion
}
