/*
 * Runs the Stream endpoints end to end through ApiFactory's host, whose SQL Server data source
 * points at a server the tests can also query directly. Helpers create a uniquely named table with
 * one row, build a stream definition over it and read rows back as pipe-joined text. The tests
 * cover listing sources, column types and suggestions, creating, reading, updating and deleting a
 * stream, and building a table and a stream from an uploaded workbook. They also cover refusing a
 * table that another stream already uses.
 */
using System.Net;
using ClosedXML.Excel;
using Dashboard.Dto.ApiResponse;
using Dashboard.Dto.DataRequest;
using Dashboard.Dto.DynamicStream;
using Dashboard.Dto.Enums;
using Dashboard.Dto.Localization;
using Dashboard.Infrastructure;
using Microsoft.Data.SqlClient;
using Microsoft.Extensions.DependencyInjection;

namespace Dashboard.Tests;

public class StreamApiTests(ApiFactory factory) : IClassFixture<ApiFactory>
{
    private const string Api = "dashboardApi/Stream/";
    /// <summary>
    /// xUnit builds a new class instance for each test, so each test calls the API as a new user
    /// id.
    /// </summary>
    private readonly HttpClient _client = factory.ClientFor(Guid.NewGuid());
    private static readonly Guid Source = ApiFactory.SqlServerDataSourceId;

    /// <summary>Runs a batch in the stand-in and gives the rows of its last result as text.</summary>
    private async Task<List<string>> Sql(string batch)
    {
        // A direct connection bypasses the API, so tests can create tables and check stored rows
        // on their own.
        await using var conn = new SqlConnection(factory.SqlServerConnectionString);
        await conn.OpenAsync();
        await using var reader = await new SqlCommand(batch, conn).ExecuteReaderAsync();
        var rows = new List<string>();
        while (await reader.ReadAsync())
            rows.Add(string.Join("|", Enumerable.Range(0, reader.FieldCount).Select(i => reader.GetValue(i) is DateTime d ? d.ToString("yyyy-MM-dd") : reader.GetValue(i).ToString())));
        return rows;
    }

    private async Task<string> NewTable()
    {
        // Eight hex characters of a new Guid keep the tables apart, since the fixture's database
        // is shared across tests.
        var table = "Sales" + Guid.NewGuid().ToString("N")[..8];
        await Sql($"CREATE TABLE {table} (Qty int, Big bigint, Amount decimal(18,2), Rate float, SaleDate datetime, Region nvarchar(50), City nvarchar(50)); " +
                  $"INSERT INTO {table} VALUES (1, 2, 3.5, 0.5, '2024-01-05', 'North', 'Oslo')");
        return table;
    }

    /// <summary>
    /// With describes set, the column is its own description column of the same type; otherwise
    /// both description fields stay null.
    /// </summary>
    private static ColumnFieldDto Column(string name, ColumnTypeEnumDto type, bool describes = false, params ColumnFieldDto[] drilldown) => new()
    {
        DisplayNameEn = name, DisplayNameAr = name, ColumnName = name, ColumnType = type,
        DescriptionColumnName = describes ? name : null, DescriptionColumnType = describes ? type : null, DrilldownColumns = drilldown.ToList()
    };

    /// <summary>Two measures, a date dimension, and Region drilling down to SaleDate (a date-typed dimension).</summary>
    private static DynamicStreamDetailsDto NewStream(string table) => new()
    {
        TableName = table, TableShortName = "s", StreamNameEn = table, StreamNameAr = table, DataSourceId = Source,
        Measures = [Column("Qty", ColumnTypeEnumDto.Number), Column("Amount", ColumnTypeEnumDto.Number)],
        DateDimensions = [Column("SaleDate", ColumnTypeEnumDto.Date)],
        Dimensions = [Column("Region", ColumnTypeEnumDto.Text, true, Column("SaleDate", ColumnTypeEnumDto.Date)), Column("SaleDate", ColumnTypeEnumDto.Date, true)]
    };

    private Task<CommonApiResponse<DynamicStreamDetailsDto>> Details(Guid id) => _client.GetAsync($"{Api}GetStreamDetails/{id}").Read<DynamicStreamDetailsDto>();

    [Fact]
    public async Task DataSourcesAreListed()
    {
        var sources = await _client.GetAsync(Api + "GetDataSources").Read<List<DdlDto>>();
        // Order makes the check independent of the order in which the sources are listed.
        Assert.Equal(["Oracle", "SQL Server"], sources.Data.Select(x => x.NameEn).Order());
    }

    [Fact]
    public async Task TableColumnsAndSuggestionsFollowTheColumnTypes()
    {
        var table = await NewTable();
        var columns = await _client.GetAsync($"{Api}GetTableColumns/{table}/{Source}").Read<List<TableColumnsDto>>();
        var suggestions = await _client.GetAsync($"{Api}GetTableSuggestions/{table}/{Source}").Read<List<TableColumnSuggestionDto>>();

        // int, bigint, decimal and float all map to Number, datetime maps to Date and nvarchar to
        // Text; the suggestions follow the same split into four measures, one date dimension and
        // two dimensions.
        Assert.Equal(["Qty:Number", "Big:Number", "Amount:Number", "Rate:Number", "SaleDate:Date", "Region:Text", "City:Text"], columns.Data.Select(x => $"{x.ColumnName}:{x.ColumnType}"));
        Assert.Equal([.. Enumerable.Repeat(DynamicStreamColumnTypeEnumDto.Measure, 4), DynamicStreamColumnTypeEnumDto.DateDimension, DynamicStreamColumnTypeEnumDto.Dimension, DynamicStreamColumnTypeEnumDto.Dimension],
            suggestions.Data.Select(x => x.StreamColumnType));
    }

    [Fact]
    public async Task AStreamIsCreatedListedReadAndDeleted()
    {
        var table = await NewTable();
        var created = await _client.PostJson(Api + "CreateStream", NewStream(table)).Read<DynamicStreamDto>();
        var id = created.Data.Id;

        Assert.Contains(id, (await _client.GetAsync(Api + "GetStreams").Read<List<DynamicStreamDto>>()).Data.Select(x => x.Id));
        Assert.Equal(table, (await _client.GetAsync($"{Api}GetStreamMinimal/{id}").Read<DynamicStreamDto>()).Data.TableName);
        var details = (await Details(id)).Data;
        Assert.Equal(["Amount", "Qty"], details.Measures.Select(x => x.ColumnName).Order());
        var child = Assert.Single(details.Dimensions.Single(x => x.ColumnName == "Region").DrilldownColumns);
        // The request sent the drilldown child without a description type, yet the details report
        // Date for both its column type and its description type.
        Assert.Equal((ColumnTypeEnumDto.Date, ColumnTypeEnumDto.Date), (child.ColumnType, child.DescriptionColumnType));
        // All seven table columns are listed, though the stream defines fewer of them.
        Assert.Equal(7, (await _client.GetAsync($"{Api}GetColumnsByStreamId/{id}").Read<List<TableColumnsDto>>()).Data.Count);

        // The bare id is sent as the JSON body of DeleteStream.
        Assert.True((await _client.PostJson(Api + "DeleteStream", id).Read<BooleanDto>()).Data.IsSuccess);
        Assert.DoesNotContain(id, (await _client.GetAsync(Api + "GetStreams").Read<List<DynamicStreamDto>>()).Data.Select(x => x.Id));
    }

    [Fact]
    public async Task AnUpdateKeepsRenamedColumnsDeletesDroppedOnesAddsNewOnesAndRelinksDrilldowns()
    {
        var created = (await _client.PostJson(Api + "CreateStream", NewStream(await NewTable())).Read<DynamicStreamDto>()).Data;
        var id = created.Id;
        var dto = (await Details(id)).Data;
        var amount = dto.Measures.Single(x => x.ColumnName == "Amount");
        // The ids of the SaleDate dimension and the Qty measure are kept so the test can later
        // check that their rows left the store.
        var dropped = new[] { dto.Dimensions.Single(x => x.ColumnName == "SaleDate").Id, dto.Measures.Single(x => x.ColumnName == "Qty").Id };
        amount.DisplayNameEn = "Total";
        dto.StreamNameEn = "Renamed";
        dto.Measures = [amount];
        var region = dto.Dimensions.Single(x => x.ColumnName == "Region");
        region.DrilldownColumns = [Column("City", ColumnTypeEnumDto.Text)];
        // The update renames Amount, drops Qty and the SaleDate dimension, replaces Region's
        // drilldown with City, and adds City as a new dimension without an Id.
        dto.Dimensions = [region, Column("City", ColumnTypeEnumDto.Text, true)];

        var renamed = (await _client.PostJson(Api + "UpdateStream", dto).Read<DynamicStreamDto>()).Data;
        Assert.Equal("Renamed", renamed.StreamNameEn);
        // The HashSet lookup passes only if DynamicStreamDto's equality and hash treat the renamed
        // stream as the created one, though their names differ.
        Assert.Contains(renamed, new HashSet<DynamicStreamDto> { created });
        var updated = (await Details(id)).Data;
        // Amount keeps its Id, so the update edits existing columns instead of recreating them.
        Assert.Equal((amount.Id, "Total"), (updated.Measures.Single().Id, updated.Measures.Single().DisplayNameEn));
        Assert.Equal(["City", "Region"], updated.Dimensions.Select(x => x.ColumnName).Order());
        Assert.Equal("City", Assert.Single(updated.Dimensions.Single(x => x.Id == region.Id).DrilldownColumns).ColumnName);
        using var scope = factory.Services.CreateScope();
        var context = scope.ServiceProvider.GetRequiredService<EfDashboardDbContext>();
        // The check reads the context directly, since the dropped columns no longer appear in any
        // API answer.
        Assert.False(context.ColumnFields.Any(x => dropped.Contains(x.Id)));
    }

    [Fact]
    public async Task AnUploadedWorkbookIsPreviewedThenBecomesATableWithItsRowsAndAStream()
    {
        using var workbook = new XLWorkbook();
        var sheet = workbook.AddWorksheet("Sales");
        sheet.Cell(1, 1).Value = "Region"; sheet.Cell(1, 2).Value = "Amount"; sheet.Cell(1, 3).Value = "Sold on"; sheet.Cell(1, 4).Value = "Shipped";
        sheet.Cell(2, 1).Value = "North"; sheet.Cell(2, 2).Value = 10.5; sheet.Cell(2, 3).Value = new DateTime(2024, 1, 5); sheet.Cell(2, 4).Value = "2024-01-20";
        // Shipped holds a text value in the first data row and nothing in the second.
        sheet.Cell(3, 1).Value = "South"; sheet.Cell(3, 2).Value = 7; sheet.Cell(3, 3).Value = new DateTime(2024, 2, 9);
        using var file = new MemoryStream();
        workbook.SaveAs(file);
        var form = new MultipartFormDataContent { { new ByteArrayContent(file.ToArray()), "File", "sales.xlsx" } };

        var preview = (await _client.PostAsync(Api + "UploadStreamFile", form).Read<StreamFilePreviewDto>()).Data;
        // The preview detects Shipped as Text because its only value is a string, and "Sold on"
        // becomes Sold_on.
        Assert.Equal(["Region:Text", "Amount:Number", "Sold_on:Date", "Shipped:Text"], preview.Header.Select(x => $"{x.ColumnName}:{x.ColumnType}"));
        // The upload is kept under the fixture folder's uploads directory, named by its FileId,
        // for the later create call.
        Assert.True(File.Exists(Path.Combine(factory.Folder, "uploads", preview.FileId)));

        // Switching Shipped to Date before the create call makes its text value be stored as a
        // date.
        preview.Header[3].ColumnType = ColumnTypeEnumDto.Date;
        var table = "Upload" + Guid.NewGuid().ToString("N")[..8];
        var created = await _client.PostJson(Api + "CreateStreamFromFile", new CreateStreamFromFileUploadDto
            { StreamNameEn = "Upload", StreamNameAr = "Upload", TableName = table, TableShortName = "up", DataSourceId = Source, FileId = preview.FileId, Header = preview.Header }).Read<DynamicStreamDto>();

        // North's row keeps 10.5 and both dates; South has no Shipped value, so its null shows as
        // the trailing empty field, and 7 prints without decimals.
        Assert.Equal(["North|10.5|2024-01-05|2024-01-20", "South|7|2024-02-09|"], await Sql($"SELECT * FROM {table}"));
        var details = (await Details(created.Data.Id)).Data;
        // Amount is the only measure, Shipped and Sold_on are the date dimensions (sorted by name
        // here), and Region is the only dimension.
        Assert.Equal(["Amount", "Shipped", "Sold_on", "Region"], details.Measures.Concat(details.DateDimensions.OrderBy(x => x.ColumnName)).Concat(details.Dimensions).Select(x => x.ColumnName));
    }

    [Fact]
    public async Task ATableNameAnotherStreamUsesIsRefusedWithTheTableFoundMessage()
    {
        var table = await NewTable();
        // The first stream takes the table; the second stream uses a table of its own only so that
        // an update can later try to move it onto the first stream's table.
        await _client.PostJson(Api + "CreateStream", NewStream(table));
        var other = (await _client.PostJson(Api + "CreateStream", NewStream(await NewTable())).Read<DynamicStreamDto>()).Data;

        // The upper-case name is still refused, so the table name check ignores case.
        var again = await _client.PostJson(Api + "CreateStream", NewStream(table.ToUpper()));
        var moved = NewStream(table);
        moved.Id = other.Id;
        var update = await _client.PostJson(Api + "UpdateStream", moved);
        foreach (var response in new[] { again, update })
        {
            Assert.Equal(HttpStatusCode.BadRequest, response.StatusCode);
            // Both the create and the update are refused with status 400 and the error message
            // TableFound, which is the resource key's name rather than its text.
            Assert.Equal(nameof(DashboardResource.TableFound), (await Task.FromResult(response).Read<ApiErrorDto>()).ErrorMessage);
        }
    }
}
