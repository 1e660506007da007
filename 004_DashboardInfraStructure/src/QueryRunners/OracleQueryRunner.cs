/*
 * Runs dashboard SQL against Oracle through ODP.NET and builds Oracle-dialect SQL fragments (row
 * limits, date grouping, aggregates, IN lists, pagination) that callers splice into query text.
 * Run splits a multi-statement text and fills a DataTable per statement: earlier statements supply
 * a count, and the last supplies rows and headers. GetColumns reads column metadata only, Validate
 * asks Oracle to plan each statement without running it, and the ExcuteQuery variants return rows
 * as mapped objects, dictionaries or a DataTable. Each call opens its own connection from the
 * connection string it receives, so no connection state is carried between calls.
 */
using Dashboard.Domain.Interfaces;
using Dashboard.Domain.Interfaces.Resolvers;
using Dashboard.Domain.Models;
using Dashboard.Domain.Models.Enums;
using Dashboard.Dto.Database;
using Dashboard.Dto.Filters;
using Microsoft.Extensions.Logging;
using Oracle.ManagedDataAccess.Client;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Dashboard.InfraStructure.QueryRunners;

public class OracleQueryRunner : IQueryRunner
{
    private readonly ILogger<OracleQueryRunner> _logger;
    public OracleQueryRunner(ILogger<OracleQueryRunner> logger)
    {
        this._logger = logger;
    }

    /// <summary>
    /// Runs the query with CommandBehavior.SchemaOnly, so only column metadata comes back; each
    /// schema row's ColumnName and DataType becomes one tuple, in the order the query returns its
    /// columns.
    /// </summary>
    public async Task<List<(string ColumnName, Type Type)>> GetColumns(string finalQuery, string connectionString)
    {
        List<(string ColumnName, Type DataType)> columns = new List<(string ColumnName, Type DataType)>();
        await using OracleConnection conn = new OracleConnection(connectionString);
        conn.Open();
        await using OracleCommand cmd = new OracleCommand(finalQuery, conn);
        using OracleDataReader reader = cmd.ExecuteReader(CommandBehavior.SchemaOnly);
        DataTable? schemaTable = await reader.GetSchemaTableAsync();
        // A null schema table is treated as an empty one, which gives an empty list.
        foreach (DataRow dataRow in (schemaTable ?? new DataTable()).Rows)
        {
            columns.Add((dataRow.Field<string>("ColumnName"), dataRow.Field<Type>("DataType")));
        }
        return columns;
    }
    /// <summary>
    /// Forwards to the DataSource overload using the component's data source; every other argument
    /// passes through unchanged.
    /// </summary>
    public async Task<QueryRunnerDto> Run(IDataComponent item, List<FilterValueDto> filters, string finalQuery, string unitValue, int timeOut = 0, List<KeyValuePair<string, object>> parameters = null)
    {
        return await this.Run(item.DataSource, filters, finalQuery, unitValue, timeOut, parameters);
    }

    /// <summary>
    /// A null or empty query returns an empty result with TableCount 0 and no database call; any
    /// failure while running is logged with the full text and rethrown.
    /// </summary>
    public async Task<QueryRunnerDto> Run(DataSource dataSource, List<FilterValueDto> filters, string finalQuery, string unitValue, int timeOut = 0, List<KeyValuePair<string, object>> parameters = null)
    {
        try
        {
            if (string.IsNullOrEmpty(finalQuery))
            {
                return new QueryRunnerDto()
                {
                    Data = new List<object[]>(),
                    TableCount = 0, Headers = new List<string>(), HeadersDisplayName = new List<string>()
                };
            }
            _logger.LogInformation(finalQuery);

            Console.WriteLine(finalQuery);
            // The text is split on semicolons outside quoted literals, empty statements skipped.
            // Only the last statement supplies Data and headers, and each statement runs on its
            // own new connection.
            var queries=Regex.Split(finalQuery, ";(?=(?:[^']*'[^']*')*[^']*$)").Where(q => !string.IsNullOrWhiteSpace(q)).ToArray();
            // The count fixes which index is the last statement, the only one whose result becomes
            // Data and headers.
            var queriesCount = queries.Length;
            var queryRunnerDto = new QueryRunnerDto();
            for(int j=0;j<queries.Length;j++)
            {
                var query=queries[j];
                await using OracleConnection conn = new OracleConnection(dataSource.ConnectionString);
                await using OracleCommand command = new OracleCommand(query, conn);
                if (timeOut > 0)
                    command.CommandTimeout = timeOut;
                // By name, as a where can stand twice in a statement; each statement binds the
                // parameters it names.
                command.BindByName = true;
                // A parameter is bound only when its key appears after a colon as a whole word:
                // with key "id", ":id" matches but ":idx" does not, because \b needs a non-word
                // character or the end of the text after the name. The key is placed in the
                // pattern unescaped, so it is expected to be a plain identifier.
                foreach (var param in (parameters ?? new()).Where(p => Regex.IsMatch(query, $":{p.Key}\\b")))
                    command.Parameters.Add(param.Key, param.Value);
                conn.Open();

                DataTable dt = new DataTable();
                using var adapter = new OracleDataAdapter(command);
                // With this set, ODP.NET truncates Oracle NUMBER values that are too precise for
                // .NET decimal instead of throwing an InvalidCastException during Fill.
                adapter.SuppressGetDecimalInvalidCastException = true;
                // Fill is synchronous, so Task.Run moves the blocking database read off the
                // calling thread.
                await Task.Run(() => adapter.Fill(dt));
                if(j==queriesCount-1){
                var dataList = dt.AsEnumerable().Select(x => x.ItemArray).ToList();
                queryRunnerDto.Data = dataList.ToList();
                queryRunnerDto.Headers = dt.Columns.Cast<DataColumn>().Select(x => x.ColumnName).ToList();
                // Display names swap the UNITVALUEKEYWORD placeholder for the unit, so a column
                // TOTAL_UNITVALUEKEYWORD with unitValue "KG" is shown as TOTAL_KG, while Headers
                // keep the raw column names.
                queryRunnerDto.HeadersDisplayName = queryRunnerDto.Headers.Select(h => h.Replace("UNITVALUEKEYWORD", unitValue)).ToList();
                }
                else{
                // Each earlier statement is expected to return a count in the first column of its
                // first row, such as "SELECT COUNT(*) ...; SELECT ..."; with several earlier
                // statements the last one's count wins. No rows, or a value that is not an
                // integer, makes this line throw and the whole run fail.
                queryRunnerDto.TableCount = int.Parse(dt.Rows[0].ItemArray[0]?.ToString() ?? string.Empty);
                }
                conn.Close();
            }
            return queryRunnerDto;
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "query is {FinalQuery}", finalQuery);
            throw;
        }
    }

    /// <summary>
    /// Uses one connection for every statement and wraps each in EXPLAIN PLAN FOR, so Oracle parses
    /// and plans it without executing it. The first statement that fails is logged and makes the
    /// result false; true means every statement planned. A text with no statements gives true.
    /// </summary>
    public async Task<bool> Validate(IDataComponent item, List<FilterValueDto> filters, string finalQuery, string unitValue)
    {
        await using OracleConnection conn = new OracleConnection(item.DataSource.ConnectionString);
        conn.Open();
        // The split keeps semicolons inside quoted literals: in "SELECT 'a;b' FROM t; SELECT 1
        // FROM dual", the semicolon in 'a;b' has an odd number of quotes after it, so only the
        // second semicolon splits.
        var queries=Regex.Split(finalQuery, ";(?=(?:[^']*'[^']*')*[^']*$)").Where(q => !string.IsNullOrWhiteSpace(q));
        foreach(var query in queries){
        try
        {
            string sqlQuery = $@" EXPLAIN PLAN FOR  
        {query}
        ";
            await using OracleCommand command = new OracleCommand(sqlQuery, conn);
            await using var reader = await command.ExecuteReaderAsync();
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "query is {FinalQuery}", finalQuery);
            return false;
        }

        }
        return true;
    }

    /// <summary>
    /// Reads every row into its own array. A field whose value cannot be read becomes an empty
    /// string, and a failure of the read loop itself stops reading and returns the rows gathered so
    /// far with the flag set to true.
    /// </summary>
    private async Task<KeyValuePair<IEnumerable<object[]>, bool>> ReadAsync(System.Data.Common.DbDataReader reader)
    {
        List<object[]> model = new List<object[]>();
        List<object> values = new List<object>();
        bool isException = false;
        try
        {
            while (await reader.ReadAsync().ConfigureAwait(false))
            {
                values.Clear();
                for (int i = 0; i < reader.FieldCount; i++)
                {
                    try
                    {
                        values.Add(reader.GetValue(i));
                    }
                    catch (Exception ex)
                    {
                        this._logger.LogError(ex, "Error in reading data");
                        values.Add("");
                    }
                }
                // The reused values list is copied with ToArray, so each row keeps its own array.
                model.Add(values.ToArray());
            }

        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Error in reading data");
            isException = true;
        }

        return new KeyValuePair<IEnumerable<object[]>, bool>(model, isException);
    }

    /// <summary>
    /// Maps each row to a new T through MapToObject. Parameters are added without BindByName, which
    /// defaults to false in ODP.NET, so they bind by position and their order must match the
    /// placeholders in the text.
    /// </summary>
    public async Task<List<T>> ExcuteQueryTemp<T>(string finalQuery, string connectionString, List<KeyValuePair<string, object>> parameters) where T : new()
    {
        List<T> model = new();
        if (string.IsNullOrEmpty(finalQuery))
            return model;
        await using OracleConnection conn = new OracleConnection(connectionString);
        await using OracleCommand command = new OracleCommand(finalQuery, conn);
        foreach (var param in parameters)
        {
            command.Parameters.Add(param.Key, param.Value);
        }
        conn.Open();
        await using (OracleDataReader reader = await command.ExecuteReaderAsync())
        {
            // copy reader into the list
            while (reader.Read())
            {

                T kvp = MapToObject<T>(reader);
                model.Add(kvp);
            }
        }
        conn.Close();
        return model.ToList();
    }
    /// <summary>
    /// Builds one dictionary per row, keyed by column name; two columns with the same name leave
    /// only the later value. SQL NULLs stay as DBNull.Value, and a result with no rows gives an
    /// empty list.
    /// </summary>
    public async Task<List<Dictionary<string, Object>>> ExcuteQuery(string finalQuery, string connectionString, List<KeyValuePair<string, object>> parameters)
    {
        List<Dictionary<string, Object>> model = new();
        if (string.IsNullOrEmpty(finalQuery))
            return model;
        await using OracleConnection conn = new OracleConnection(connectionString);
        await using OracleCommand command = new OracleCommand(finalQuery, conn);
        foreach (var param in parameters)
        {
            command.Parameters.Add(param.Key, param.Value);
        }
        conn.Open();
        await using (OracleDataReader reader = await command.ExecuteReaderAsync())
        {
            // copy reader into the list
            if (reader.HasRows)
            {
                while (reader.Read())
                {

                    Dictionary<string, Object> kvp = new();
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        var FieldName = reader.GetName(i);
                        var FieldValue = reader.GetValue(i);
                        kvp[FieldName] = FieldValue;
                    }

                    model.Add(kvp);
                }
            }
        }
        conn.Close();
        return model;
    }

    /// <summary>
    /// Fills a DataTable and logs the query and its elapsed milliseconds; parameters bind by
    /// position as in the other ExcuteQuery methods. StartNew already starts the timer, so the
    /// Start call after it has no effect.
    /// </summary>
    public async Task<DataTable> ExcuteQueryDataTable(string finalQuery, string connectionString, List<KeyValuePair<string, object>> parameters)
    {
        if (string.IsNullOrEmpty(finalQuery))
            return new DataTable();
        var timer = Stopwatch.StartNew();
        timer.Start();
        await using OracleConnection conn = new OracleConnection(connectionString);
        await using OracleCommand command = new OracleCommand(finalQuery, conn);
        _logger.LogInformation("Executing Query: {finalQuery}", finalQuery);
        foreach (var param in parameters)
        {
            command.Parameters.Add(param.Key, param.Value);
        }
        await conn.OpenAsync();
        DataTable dt = new DataTable();
        using var adapter = new OracleDataAdapter(command);
        adapter.SuppressGetDecimalInvalidCastException = true;
        await Task.Run(() => adapter.Fill(dt));
        timer.Stop();
        _logger.LogInformation("Query Executed in {time} ms", timer.ElapsedMilliseconds);
        await conn.CloseAsync();
        return dt;
    }

    /// <summary>
    /// Matches each column to a public property of T by name, ignoring case. Columns with no
    /// matching property are skipped, and NULL values leave the property at its default. For
    /// example, a NUMBER column AMOUNT read as decimal 12 sets an int? Amount to 12.
    /// </summary>
    public static T MapToObject<T>(IDataReader reader) where T : new()
    {
        T newObj = new T();
        var properties = typeof(T).GetProperties();

        for (int i = 0; i < reader.FieldCount; i++)
        {
            string columnName = reader.GetName(i);

            var propInfo = Array.Find(
                            properties, p => p.Name.Equals(columnName, StringComparison.OrdinalIgnoreCase));

            if (propInfo != null && !reader.IsDBNull(i))
            {
                object value = reader.GetValue(i);


                // SetValue needs the reader's runtime type to fit the property, and an Oracle NUMBER
                // is read as decimal, so a value of another type is converted to the property's type
                // (an enum's to its underlying type) first.
                Type propertyType = Nullable.GetUnderlyingType(propInfo.PropertyType) ?? propInfo.PropertyType;
                if (value is IConvertible && !propertyType.IsInstanceOfType(value))
                    value = Convert.ChangeType(value, propertyType.IsEnum ? Enum.GetUnderlyingType(propertyType) : propertyType, CultureInfo.InvariantCulture);
                propInfo.SetValue(newObj, value);
            }
        }

        return newObj;
    }

    /// <summary>
    /// Oracle's row-limiting clause, added at the end of the query after any ORDER BY;
    /// AddTopStatement appends it with a leading space.
    /// </summary>
    public string GenerateTopStatement(int NumberOfRows)
        => $"FETCH NEXT {NumberOfRows} ROWS ONLY";

    public void AddTopStatement(ref string Query, int NumberOfRows)
        => Query += ' ' + this.GenerateTopStatement(NumberOfRows);

    /// <summary>
    /// Groups by formatted text, so the keys sort as strings. 'W' is Oracle's week of the month (1
    /// to 5), so weekly keys repeat in every month. Any grouping not listed throws
    /// ArgumentException.
    /// </summary>
    public string GenerateDateGroupingFormatStatement(string ColumnName, DateGroupingEnum DateGrouping) => DateGrouping switch
    {
        DateGroupingEnum.Hourly => "TO_CHAR(" + ColumnName + ",'YYYY-MM-DD HH24')",
        DateGroupingEnum.Day => "TO_CHAR(" + ColumnName + ",'YYYY-MM-DD')",
        DateGroupingEnum.Week => "TO_CHAR(" + ColumnName + ",'YYYY-MM-W')",
        DateGroupingEnum.Month => "TO_CHAR(" + ColumnName + ",'YYYY-MM')",
        DateGroupingEnum.Year => "TO_CHAR(" + ColumnName + ",'YYYY')",
        _ => throw new ArgumentException()
    };

    public void AddDateGroupingFormatStatement(ref string Query, string ColumnName, DateGroupingEnum DateGrouping)
        => Query += ' ' + this.GenerateDateGroupingFormatStatement(ColumnName, DateGrouping);

    /// <summary>
    /// Returns the aggregate call around the column; any other calculation value throws
    /// ArgumentException.
    /// </summary>
    public string GenerateAggregateFunctionStatement(string ColumnName, MeasureCalculationEnum AggregateFunction) => AggregateFunction switch
    {
        MeasureCalculationEnum.Avg => "AVG (" + ColumnName + ")",
        MeasureCalculationEnum.Count => "COUNT (" + ColumnName + ")",
        MeasureCalculationEnum.Sum => "SUM (" + ColumnName + ")",
        MeasureCalculationEnum.CountDistinct => "COUNT (DISTINCT " + ColumnName + ")",
        _ => throw new ArgumentException()
    };

    public void AddAggregateFunctionStatement(ref string Query, string ColumnName, MeasureCalculationEnum AggregateFunction)
        => Query += ' ' + this.GenerateAggregateFunctionStatement(ColumnName, AggregateFunction);

    public string GenerateRoundFunction(string ColumnName, int Precision)
        => $"ROUND({ColumnName}, {Precision})";

    public void GenerateRoundFunction(ref string Query, string ColumnName, int Precision)
        => Query += ' ' + this.GenerateRoundFunction(ColumnName, Precision);

    /// <summary>
    /// Double quotes make Oracle match the name exactly, case included, so "Amount" does not match
    /// a column stored as AMOUNT.
    /// </summary>
    public string GenerateColumnName(string ColumnName)
        => "\"" + ColumnName + "\"";

    /// <summary>
    /// TRUNC drops the time part of a date, leaving midnight of the same day.
    /// </summary>
    public string GetColumnDateComponent(string ColumnName)
        => "TRUNC(" + ColumnName + ")";

    /// <summary>
    /// Parses a text column with to_date. Week uses the same day format as Day, and Hourly or any
    /// other value throws NotImplementedException.
    /// </summary>
    public string GetColumnDateComponent(string ColumnName, DateGroupingEnum DateGrouping)
    {
        var FormatString = DateGrouping switch
        {
            DateGroupingEnum.Day => "YYYY-MM-DD",
            DateGroupingEnum.Week => "YYYY-MM-DD",
            DateGroupingEnum.Month => "YYYY-MM",
            DateGroupingEnum.Year => "YYYY",
            _ => throw new NotImplementedException()
        };

        return $"to_date({ColumnName}, '{FormatString}')";
    }

    public string GenerateDateComponentFromStringValue(string Value)
    {
        // DateTime.Parse follows the current thread culture, so a value such as 03/04 reads as
        // March 4 under one culture and 3 April under another; text it cannot parse throws
        // FormatException.
        DateTime ConvertedValue = DateTime.Parse(Value);
        // A numeric month and a four-digit year read the same in every culture and date language,
        // and keep the century.
        string ParsedValue = ConvertedValue.ToString(@"yyyy-MM-dd", CultureInfo.InvariantCulture);

        return $@"TRUNC(to_date('{ParsedValue}','YYYY-MM-DD'))";
    }

    /// <summary>
    /// Text values are quoted with inner quotes doubled, so O'Brien becomes 'O''Brien' and null
    /// becomes ''. Number values are parsed and written back in invariant form, so "1e3" becomes
    /// 1000 and non-numeric text throws ArgumentException. An empty value list gives "()".
    /// </summary>
    public string GenerateInCondition(string ColumnName, FilterColumnTypeEnum ColumnType, List<string> ComparisonValues)
    {
        List<string> FormattedValues = ColumnType switch
        {
            FilterColumnTypeEnum.Text => ComparisonValues.Select(x => "'" + (x ?? string.Empty).Replace("'", "''") + "'").ToList(),
            FilterColumnTypeEnum.Number => ComparisonValues.Select(FormatNumericLiteral).ToList(),
            _ => throw new NotImplementedException()
        };

        List<string> Conditions = new List<string>();
        List<string> Buffer = new();

        foreach (string Value in FormattedValues)
        {
            Buffer.Add(Value);

            // Chunks of 900 stay below Oracle's 1000-item limit per IN list: 1900 values give IN
            // lists of 900, 900 and 100 joined by OR.
            if (Buffer.Count == 900) // Limitation in Oracle
            {
                Conditions.Add($@"{ColumnName} IN({string.Join(",", Buffer)})");
                Buffer.Clear();
            }
        }

        if (Buffer.Count > 0)
        {
            Conditions.Add($@"{ColumnName} IN({string.Join(",", Buffer)})");
        }

        return $@"({string.Join(" OR ", Conditions)})";
    }

    private static string FormatNumericLiteral(string value)
    {
        if (!decimal.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out decimal number))
            throw new ArgumentException($"'{value}' is not a valid number.", nameof(value));
        return number.ToString(CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Oracle stores an empty string as NULL, so IS NULL covers both empty and missing text.
    /// </summary>
    public string StringEmptyValue(bool IsEmpty) => IsEmpty ? "IS NULL" : "IS NOT NULL";

    public void AddPagination(ref string Query, int Offset, int PageSize)
        => Query += ' ' + this.GeneratePaginationStatement(Offset, PageSize);

    /// <summary>
    /// Skips Offset rows and returns the next PageSize rows, so Offset 20 with PageSize 10 gives
    /// rows 21 to 30. Pages stay stable only when the query has an ORDER BY.
    /// </summary>
    public string GeneratePaginationStatement(int Offset, int PageSize)
        => $"OFFSET {Offset} ROWS FETCH NEXT {PageSize} ROWS ONLY";
}
