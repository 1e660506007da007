/*
 * Checks small pieces on their own, without the API host. It covers the display name of a chart
 * type enum, the error text that CommonApiResponse.Create fills in, and ExcelHelper's column
 * naming and type detection on a workbook built in memory. It also covers the SQL fragments that
 * the Oracle and SQL Server query runners emit, the grouped query that the pie chart builder makes
 * through a QueryRunnerStrategy, and the modes of a Control without configuration. Each test
 * builds its own inputs and shares no state with the others.
 */
using System.ComponentModel.DataAnnotations;
using System.Net;
using System.Reflection;
using ClosedXML.Excel;
using Dashboard.Domain;
using Dashboard.Domain.Factories.ChartBuilderFactories;
using Dashboard.Domain.Models;
using Dashboard.Domain.Models.Enums;
using Dashboard.Dto.ApiResponse;
using Dashboard.Dto.Enums;
using Dashboard.Infrastructure;
using Dashboard.InfraStructure.QueryRunnerFactories;
using Dashboard.InfraStructure.QueryRunners;
using Dashboard.Shared;
using Microsoft.Extensions.Logging.Abstractions;

namespace Dashboard.Tests;

public class FoundationTests
{
    [Fact]
    public void EnumDisplayNamesResolveThroughTheEmbeddedResource()
    {
        // GetField returns the enum member's field so that its DisplayAttribute can be read, and
        // GetName gives the name users see.
        var display = typeof(ChartTypeEnumDto).GetField(nameof(ChartTypeEnumDto.SplitPackedBubbleChart)).GetCustomAttribute<DisplayAttribute>();
        Assert.Equal("Split packed bubble chart", display.GetName());
    }

    [Fact]
    public void AnErrorStatusMadeThroughCreateKeepsAnErrorMessage()
    {
        // With only a status code, Create uses the status name as the error message; a message
        // passed in is kept as given, and a NotFound response still reports Success as false.
        Assert.Equal("InternalServerError", CommonApiResponse<ApiErrorDto>.Create(HttpStatusCode.InternalServerError).ErrorMessage);
        Assert.Equal("Timed out", CommonApiResponse<ApiErrorDto>.Create(HttpStatusCode.InternalServerError, null, "Timed out").ErrorMessage);
        Assert.False(CommonApiResponse<ApiErrorDto>.Create(HttpStatusCode.NotFound, null, "Missing").Success);
    }

    [Fact]
    public void ExcelPreviewGivesTheHeaderWithDetectedColumnTypesAndThePreviewRows()
    {
        using var workbook = new XLWorkbook();
        var sheet = workbook.AddWorksheet("Sales");
        sheet.Cell(1, 1).Value = "Region name";
        sheet.Cell(1, 2).Value = "Amount";
        sheet.Cell(1, 3).Value = "Sold on";
        sheet.Cell(1, 4).Value = "Mixed";
        // Amount mixes a decimal and a whole number and still counts as Number, while Mixed holds
        // a number above a text value, which makes the whole column Text.
        sheet.Cell(2, 1).Value = "North"; sheet.Cell(2, 2).Value = 10.5; sheet.Cell(2, 3).Value = new DateTime(2024, 1, 5); sheet.Cell(2, 4).Value = 1;
        sheet.Cell(3, 1).Value = "South"; sheet.Cell(3, 2).Value = 7; sheet.Cell(3, 3).Value = new DateTime(2024, 2, 9); sheet.Cell(3, 4).Value = "x";
        using var stream = new MemoryStream();
        workbook.SaveAs(stream);
        // Writing leaves the MemoryStream at its end, so it is rewound before ExcelHelper reads
        // it.
        stream.Position = 0;

        var path = ExcelHelper.CreateExcelFromStream("sales.xlsx", Directory.CreateTempSubdirectory().FullName, stream);
        var preview = ExcelHelper.GetExcelPreviewFromPath(path);

        // Spaces in header text become underscores, so "Region name" turns into Region_name.
        Assert.Equal(["Region_name", "Amount", "Sold_on", "Mixed"], preview.Header.Select(x => x.ColumnName));
        Assert.Equal([ColumnTypeEnumDto.Text, ColumnTypeEnumDto.Number, ColumnTypeEnumDto.Date, ColumnTypeEnumDto.Text], preview.Header.Select(x => x.ColumnType));
        Assert.Equal(2, preview.PreviewData.Count);
        // The header row is not part of PreviewData, so index 1 is the second data row, South.
        Assert.Equal("South", preview.PreviewData[1][0]);
    }

    /// <summary>
    /// A four-digit year passes through unchanged into to_date, which has an explicit YYYY-MM-DD
    /// mask, and the value is wrapped in TRUNC.
    /// </summary>
    [Fact]
    public void AnOracleDateValueKeepsItsCentury()
        => Assert.Equal("TRUNC(to_date('1999-03-05','YYYY-MM-DD'))", new OracleQueryRunner(NullLogger<OracleQueryRunner>.Instance).GenerateDateComponentFromStringValue("1999-03-05"));

    [Fact]
    public void SqlServerHelpersAndAChartQueryBuilderMakeTheGroupedQuery()
    {
        var runner = new SqlServerQueryRunner(NullLogger<SqlServerQueryRunner>.Instance);
        // Month grouping joins the year, a dash and a zero-padded month, and keeps NULL for rows
        // whose date is null.
        Assert.Equal("Case WHEN [d] IS NOT NULL THEN concat (DATEPART(YEAR, [d]), '-', format(DATEPART(month, [d]),'0#')) ELSE NULL END",
            runner.GenerateDateGroupingFormatStatement("[d]", DateGroupingEnum.Month));
        Assert.Equal("COUNT (DISTINCT [c])", runner.GenerateAggregateFunctionStatement("[c]", MeasureCalculationEnum.CountDistinct));
        // The single quote in a'b is doubled, and 2 is quoted as well because the column type is
        // Text.
        Assert.Equal("[c] IN('a''b','2')", runner.GenerateInCondition("[c]", FilterColumnTypeEnum.Text, ["a'b", "2"]));

        // The strategy holds only the SQL Server factory, which the query's DataSource then
        // selects.
        var strategy = new QueryRunnerStrategy([new SqlServerQueryRunnerFactory(NullLogger<SqlServerQueryRunner>.Instance)]);
        var query = new PieChartBuilderResolverFactory(strategy).CreateQueryBuilder().GenerateQuery(new QueryBuilderDto
        {
            DataSource = DataSourceEnum.SqlServer,
            TableName = "Sales",
            WhereCondition = "[where]",
            FirstXAxis = new ColumnField { ColumnName = "Region", ColumnType = FilterColumnTypeEnum.Text },
            YAxises = [new ColumnField { ColumnName = "Amount", ColumnType = FilterColumnTypeEnum.Number }],
            AggregationFunction = MeasureCalculationEnum.Sum,
        });
        // Whitespace is collapsed before comparing, so only the tokens count: the builder wraps
        // the grouped select, labels the single pie with the constant NewPie, rounds the sum to
        // two places and orders by the second column, Region.
        Assert.Equal("SELECT NewPie, Region, Amount FROM( SELECT 'NewPie' AS NewPie, Region AS Region, ROUND(SUM (Amount), 2) AS Amount "
            + "FROM Sales WHERE [where] GROUP BY Region ) BaseQueryReadyForOrder ORDER BY 2", System.Text.RegularExpressions.Regex.Replace(query, @"\s+", " ").Trim());
    }

    [Fact]
    public async Task AControlWithNoOptionsAndNoOrAnEmptyTemporaryConfigurationHasNoModes()
    {
        // Both a null Configuration and an empty TempConfiguration give null modes rather than an
        // empty collection.
        Assert.Null(await new Dashboard.Domain.Models.Controls.Control { Configuration = null }.GetModes());
        Assert.Null(await new Dashboard.Domain.Models.Controls.Control { TempConfiguration = "" }.GetModes());
    }
}
