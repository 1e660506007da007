// Tests of the SQL Server stand-in (stubs/SqlServer, not SQL Server) through the real SqlServerQueryRunner.
using Dashboard.Domain.Models;
using Dashboard.Domain.Models.Enums;
using Dashboard.InfraStructure.QueryRunners;
using Microsoft.Data.SqlClient;
using Microsoft.Extensions.Logging.Abstractions;
using SqlServerStandIn;

namespace Dashboard.Tests;

/// <summary>
/// xUnit makes a new instance for each test, so every test gets its own database file and
/// TdsServer, and Seed can create [Sales] again without a clash.
/// </summary>
public class SqlServerStandInTests : IDisposable
{
    private readonly string _file = Path.GetTempFileName();
    private readonly TdsServer _server;
    private readonly SqlServerQueryRunner _runner = new(NullLogger<SqlServerQueryRunner>.Instance);
    /// <summary>
    /// The port comes from the server after Start, not from the 0 passed to its constructor;
    /// encryption is turned off for this local connection.
    /// </summary>
    private string ConnectionString => $"Server=127.0.0.1,{_server.Port};Database=dashboard;User Id=sa;Password=x;Encrypt=false;TrustServerCertificate=true";

    public SqlServerStandInTests() => _server = new TdsServer(0, _file).Start();

    public void Dispose()
    {
        _server.Dispose();
        File.Delete(_file);
    }

    /// <summary>Creates [Sales] and inserts its rows with parameters, as creating a stream from an Excel file does.</summary>
    private async Task Seed()
    {
        await _runner.ExcuteQueryDataTable("CREATE TABLE [Sales] ([Region] NVARCHAR(MAX), [Amount] FLOAT, [SoldOn] DATETIME)", ConnectionString, new());
        object[][] rows =
        [
            ["South", 20.0, new DateTime(2024, 1, 20)], ["North", 10.0, new DateTime(2024, 1, 5)], ["North", 12.0, new DateTime(2024, 2, 3)],
            ["East", 11.0, new DateTime(2024, 2, 28, 16, 30, 0)], ["North", 9.0, new DateTime(2024, 3, 31)], ["West", 1.0, new DateTime(2024, 3, 10)]
        ];
        // The eighteen values are flattened in row order and named @p0 to @p17, so row r owns
        // @p(3r) to @p(3r+2); the third row, for example, uses @p6, @p7 and @p8.
        var parameters = rows.SelectMany(r => r).Select((v, i) => new KeyValuePair<string, object>("@p" + i, v)).ToList();
        var values = string.Join(", ", rows.Select((_, r) => $"(@p{3 * r}, @p{3 * r + 1}, @p{3 * r + 2})"));
        await _runner.ExcuteQueryDataTable($"INSERT INTO [Sales] ([Region], [Amount], [SoldOn]) VALUES {values}", ConnectionString, parameters);
    }

    [Fact]
    public async Task ColumnsOfATableCreatedThroughTheRunnerComeBackWithTheirClrTypes()
    {
        await Seed();
        var columns = await _runner.GetColumns("SELECT * FROM [Sales]", ConnectionString);
        // NVARCHAR(MAX), FLOAT and DATETIME come back as string, double and DateTime.
        Assert.Equal([("Region", typeof(string)), ("Amount", typeof(double)), ("SoldOn", typeof(DateTime))], columns);
    }

    [Fact]
    public async Task AGroupedQueryBuiltWithTheRunnersHelpersGivesTheNumbersTheRowsImply()
    {
        await Seed();
        var topRows = "select [Region], [Amount], [SoldOn] from [Sales] order by [Amount] desc";
        _runner.AddTopStatement(ref topRows, 5); // drops West's 1 in March
        var month = _runner.GenerateDateGroupingFormatStatement(_runner.GenerateColumnName("SoldOn"), DateGroupingEnum.Month);
        // Each month group sums Amount, rounds it to two places and counts the distinct regions
        // among the top rows.
        var query = $"SELECT {month} AS [Month], {_runner.GenerateRoundFunction(_runner.GenerateAggregateFunctionStatement("[Amount]", MeasureCalculationEnum.Sum), 2)} AS Total, " +
                    $"{_runner.GenerateAggregateFunctionStatement("[Region]", MeasureCalculationEnum.CountDistinct)} AS Regions FROM ({topRows}) TopRows GROUP BY {month} ORDER BY 1";
        // Grouped by month, the top rows give January 30 from two regions, February 23 from two
        // regions and March 9 from one region; after AddPagination with 1 and 2, the test expects
        // January to be skipped and the next two groups to be kept.
        _runner.AddPagination(ref query, 1, 2);

        // The batch opens with a count statement; the test expects its six rows to become
        // TableCount, while Headers and Data come from the grouped query that follows.
        var result = await _runner.Run(new DataSource { ConnectionString = ConnectionString }, new(), "SELECT COUNT(*) FROM [Sales];" + query, "");

        Assert.Equal(6, result.TableCount);
        Assert.Equal(["Month", "Total", "Regions"], result.Headers);
        Assert.Equal([new object[] { "2024-02", 23.0, 2 }, new object[] { "2024-03", 9.0, 1 }], result.Data);
    }

    [Fact]
    public async Task ASemicolonInALiteralOrAtTheEndSplitsNoStatement()
    {
        await Seed();
        // Neither the semicolon inside 'a;b' nor the one after ORDER BY 1 may start a new
        // statement, so the literal stays whole and no empty statement is run.
        var result = await _runner.Run(new DataSource { ConnectionString = ConnectionString }, new(), "SELECT COUNT(*) FROM [Sales]; SELECT DISTINCT [Region] FROM [Sales] WHERE [Region] <> 'a;b' ORDER BY 1;", "");
        Assert.Equal(6, result.TableCount);
        Assert.Equal(["East", "North", "South", "West"], result.Data.Select(x => x[0]));
    }

    private class AmountRow { public int Amount { get; set; } }

    [Fact]
    public async Task RowsMapOntoPropertiesOfAnotherNumericType()
    {
        await Seed();
        // Amount is a FLOAT column but AmountRow.Amount is an int; every seeded amount is a whole
        // number, so each one converts exactly.
        var rows = await _runner.ExcuteQueryTemp<AmountRow>("SELECT [Amount] FROM [Sales] ORDER BY [Amount]", ConnectionString, new());
        Assert.Equal([1, 9, 10, 11, 12, 20], rows.Select(x => x.Amount));
    }

    [Fact]
    public async Task ABadStatementRaisesSqlExceptionWithSqlitesMessage()
    {
        var error = await Assert.ThrowsAsync<SqlException>(() => _runner.ExcuteQueryDataTable("SELECT [Amount] FROM [Missing]", ConnectionString, new()));
        // The SqlException carries SQLite's error text unchanged, with the table name as written
        // in the query.
        Assert.Equal("no such table: Missing", error.Message);
    }
}
