/*
 * Drives the analysis-component endpoints over HTTP against the real host. It checks create,
 * update, read, duplicate and delete, and the chart data computed from a ten-row sales table. Each
 * test first calls NewStream to make its own table and stream in the shared factory. It then calls
 * NewAnalysis to create a component and set its axes through a second update call. Finally it
 * calls Rows, which fetches GetChartData and flattens the answer into one comparable string. Every
 * expected string follows from the rows inserted in NewStream.
 */
using System.Globalization;
using System.Net;
using Dashboard.Domain.Models;
using Dashboard.Domain.Models.Enums;
using Dashboard.Domain.Models.Filters;
using Dashboard.Dto.AnalysisComponent;
using Dashboard.Dto.ApiResponse;
using Dashboard.Dto.Charts;
using Dashboard.Dto.Controls;
using Dashboard.Dto.Enums;
using Dashboard.Dto.Filters;
using Dashboard.Infrastructure;
using Microsoft.Data.SqlClient;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json.Linq;

namespace Dashboard.Tests;

public class AnalysisApiTests(ApiFactory factory) : IClassFixture<ApiFactory>
{
    private const string Api = "dashboardApi/AnalysisComponent/";
    /// <summary>
    /// Expected Rows for the two-axis chart types, with Region first and Product second, summing
    /// Qty. Each region and product pair that occurs gives one row, and pairs with no sales, such
    /// as East with B, are absent. West with B ends in an empty value because its only Qty is NULL.
    /// </summary>
    private const string TwoAxes = "0|East|A|4,0|East|C|9,0|North|A|5,0|North|B|3,0|North|C|1,0|South|A|7,0|South|B|2,0|South|C|8,0|West|A|6,0|West|B|";
    /// <summary>
    /// xUnit builds a new class instance for each test, so each test posts as a fresh user id.
    /// </summary>
    private readonly HttpClient _client = factory.ClientFor(Guid.NewGuid());

    private record Stream(Guid Id, Guid Qty, Guid Price, Guid Region, Guid Product, Guid SaleDate, Guid RegionFilter);

    /// <summary>A table of ten sales in the SQL Server stand-in and a stream over it, with a text filter on Region.</summary>
    private async Task<Stream> NewStream()
    {
        // The display names and identifier all equal the column name, which is why labels such as
        // Region and Qty come back in the control test.
        ColumnField Column(string name, FilterColumnTypeEnum type) => new() { Id = Guid.NewGuid(), ColumnName = name, DisplayNameEn = name, DisplayNameAr = name, Identifier = name, ColumnType = type };
        var (qty, price, region, product, date) = (Column("Qty", FilterColumnTypeEnum.Number), Column("Price", FilterColumnTypeEnum.Number),
            Column("Region", FilterColumnTypeEnum.Text), Column("Product", FilterColumnTypeEnum.Text), Column("SaleDate", FilterColumnTypeEnum.Date));
        // Qty and Price are the measures, Region and Product the dimensions and SaleDate the only
        // date dimension; every axis id sent in the updates below is one of these columns.
        var stream = new DynamicStream { Measures = [qty, price], Dimensions = [region, product], DateDimensions = [date] };
        // The Region text filter belongs to the stream itself, and is passed to factory.NewStream
        // as an extra row so it is saved together with the stream.
        var filter = new TextFilter { Id = Guid.NewGuid(), Title = "Region", FilterType = FilterTypeEnum.NewText, ColumnName = "Region", ColumnType = FilterColumnTypeEnum.Text,
            DynamicStream = stream, IsActive = true, FilterReferenceType = FilterReferenceTypeEnum.StreamConfigurationFilter };
        // Row 10 has a NULL Qty, and rows 9 and 10 fall in 2025. The sums in the expected strings
        // come from these values; for example North is 5 + 3 + 1 = 9 and South is 7 + 2 + 8 = 17.
        await factory.NewStream("CREATE TABLE {0} (Id int, Region nvarchar(20), Product nvarchar(20), Qty int, Price float, SaleDate datetime); " +
            "INSERT INTO {0} VALUES (1,'North','A',5,10,'2024-01-05 10:00'),(2,'North','B',3,20,'2024-01-20 11:00'),(3,'South','A',7,10,'2024-02-03 09:00')," +
            "(4,'South','B',2,20,'2024-02-15 12:00'),(5,'East','A',4,10,'2024-02-28 08:00'),(6,'East','C',9,5,'2024-03-10 14:00'),(7,'North','C',1,5,'2024-03-11 15:00')," +
            "(8,'West','A',6,10,'2024-03-25 16:00'),(9,'South','C',8,5,'2025-01-02 10:00'),(10,'West','B',NULL,20,'2025-01-15 10:00')", stream, filter);
        return new Stream(stream.Id, qty.Id, price.Id, region.Id, product.Id, date.Id, filter.Id);
    }

    /// <summary>Creates an analysis and updates it with Region by the sum of Qty, changed by <paramref name="set"/>.</summary>
    private async Task<Guid> NewAnalysis(Stream stream, ChartTypeEnumDto type, Action<AnalysisComponentDetailsDto> set = null)
    {
        // Creation takes only names, chart type and stream; the axes and measure are set by the
        // update that follows, so a component straight from create has no axes.
        var created = await _client.PostJson(Api + "CreateAnalysisComponent", new CreateAnalysisComponentDto { DynamicStreamId = stream.Id, NameEn = "en", NameAr = "ar", ChartType = type }).Read<AnalysisComponentDto>();
        var details = new AnalysisComponentDetailsDto { Id = created.Data.Id, NameEn = "en", NameAr = "ar", ChartType = type, DynamicStreamId = stream.Id,
            YAxisId = stream.Qty, FirstXAxisId = stream.Region, MeasureCalculation = MeasureCalculationEnumDto.Sum };
        // The caller's change runs after the defaults, so it can replace any of them, for example
        // moving the first axis to SaleDate or clearing the second axis with Guid.Empty.
        set?.Invoke(details);
        var updated = await _client.PostJson(Api + "UpdateAnalysisComponent", details).Read<AnalysisComponentDto>();
        // Checked here so that a rejected update shows the server's error message instead of
        // failing later on the chart rows.
        Assert.True(updated.Success, updated.ErrorMessage);
        return created.Data.Id;
    }

    /// <summary>
    /// A null filter list is sent as an empty JSON array. OracleControlID is the number that a
    /// [oraclecontrolid] placeholder in the component's Where is compared against, as the filter
    /// test shows.
    /// </summary>
    private Task<CommonApiResponse<ComponentDataDtoUI>> ChartData(Guid id, List<FilterValueDto> filters = null, int oracleControlId = 0) =>
        _client.PostJson($"dashboardApi/Component/GetChartData?componentId={id}&OracleControlID={oracleControlId}&ControlID={ApiFactory.CommonControlId}", filters ?? []).Read<ComponentDataDtoUI>();

    private async Task<string> Rows(Guid id, List<FilterValueDto> filters = null, int oracleControlId = 0)
    {
        var data = await ChartData(id, filters, oracleControlId);
        Assert.True(data.Success, data.ErrorMessage);
        // Cells are joined by | and rows by commas, formatted with the invariant culture so
        // numbers read the same on any machine. A null cell becomes an empty string, which is the
        // trailing empty value in some expected strings.
        return string.Join(",", data.Data.ComponentQuery.Select(row => string.Join("|", row.Select(v => Convert.ToString(v, CultureInfo.InvariantCulture)))));
    }

    [Fact]
    public async Task AnAnalysisIsCreatedOnTheStreamUpdatedAndReadBack()
    {
        var stream = await NewStream();
        var created = await _client.PostJson(Api + "CreateAnalysisComponent", new CreateAnalysisComponentDto { DynamicStreamId = stream.Id, NameEn = "Sales", NameAr = "ar", ChartType = ChartTypeEnumDto.LineChart }).Read<AnalysisComponentDto>();
        Assert.Equal(("Sales", "ar", ChartTypeEnumDto.LineChart), (created.Data.NameEn, created.Data.NameAr, created.Data.ChartType));

        // The update changes nearly every setting at once, so the read-back below can check that
        // each survived the round trip. These include a second axis, a date grouping, a where, a
        // limit and one stream filter value.
        var update = new AnalysisComponentDetailsDto { Id = created.Data.Id, NameEn = "Sales by month", NameAr = "ar2", ChartType = ChartTypeEnumDto.StackedChart, DynamicStreamId = stream.Id,
            YAxisId = stream.Price, FirstXAxisId = stream.SaleDate, SecondXAxisId = stream.Region, MeasureCalculation = MeasureCalculationEnumDto.Avg, DateGrouping = DateGroupingEnumDto.Month,
            Where = "Qty > 0", FilterCondition = "Product = 'A'", FilterConditionJson = "{}", Title = "t", Subtitle = "s", Colors = ["#111"],
            LimitResultOperation = LimitResultModeEnumDto.Lowest, LimitRowCount = 3, StreamFilters = [new FilterValueDto { Id = stream.RegionFilter, Values = ["North"], Type = FilterTypeEnumDto.NewText }] };
        var updated = await _client.PostJson(Api + "UpdateAnalysisComponent", update).Read<AnalysisComponentDto>();
        Assert.Equal(("Sales by month", ChartTypeEnumDto.StackedChart), (updated.Data.NameEn, updated.Data.ChartType));

        // Read back through the details endpoint, so the stored settings are compared and not the
        // update's own answer.
        var read = (await _client.GetAsync($"{Api}GetStreamAnalysisByComponentId/{created.Data.Id}").Read<AnalysisComponentDetailsDto>()).Data;
        Assert.Equal((update.YAxisId, update.FirstXAxisId, update.SecondXAxisId, update.MeasureCalculation, update.DateGrouping, update.LimitResultOperation, update.LimitRowCount),
            (read.YAxisId, read.FirstXAxisId, read.SecondXAxisId, read.MeasureCalculation, read.DateGrouping, read.LimitResultOperation, read.LimitRowCount));
        Assert.Equal((update.Where, update.FilterCondition, update.Title, update.Subtitle, "#111", stream.Id), (read.Where, read.FilterCondition, read.Title, read.Subtitle, read.Colors.Single(), read.DynamicStreamId));
        Assert.Equal(["North"], read.StreamFilters.Single().Values);
    }

    [Fact]
    public async Task StreamAnalysesAreListedDuplicatedWithTheirSettingsAndDeleted()
    {
        var stream = await NewStream();
        // The first analysis keeps only the top 2 groups. Comparing its Rows with the copy's shows
        // that duplication carries the limit along, not just the name and chart type.
        var first = await NewAnalysis(stream, ChartTypeEnumDto.ColumnChart, x => (x.LimitResultOperation, x.LimitRowCount) = (LimitResultModeEnumDto.Top, 2));
        var second = await NewAnalysis(stream, ChartTypeEnumDto.PieChart);
        var copy = await _client.PostJson(Api + "DuplicateAnalysisComponent", new DuplicateAnalysisComponentDto { NameEn = "copy", NameAr = "copy ar", ComponentId = first }).Read<AnalysisComponentDto>();
        Assert.Equal(("copy", ChartTypeEnumDto.ColumnChart), (copy.Data.NameEn, copy.Data.ChartType));
        Assert.Equal(await Rows(first), await Rows(copy.Data.Id));

        // The component id alone is the JSON body of the delete request.
        var deleted = await _client.PostJson(Api + "DeleteAnalysisComponent", second).Read<BooleanDto>();
        Assert.True(deleted.Data.IsSuccess);
        var list = await _client.GetAsync($"{Api}GetStreamAnalysisByStreamId/{stream.Id}").Read<List<AnalysisComponentDto>>();
        // Both sides are sorted because the listing's order is not checked; the deleted second
        // analysis must be gone and the copy present.
        Assert.Equal(new[] { first, copy.Data.Id }.Order(), list.Data.Select(x => x.Id).Order());
        // Reading a deleted component answers with Success false.
        Assert.False((await _client.GetAsync($"{Api}GetStreamAnalysisByComponentId/{second}").Read<AnalysisComponentDetailsDto>()).Success);
    }

    [Fact]
    public async Task TheAnalysisControlIsTheCommonControlWithThatComponent()
    {
        var stream = await NewStream();
        var id = await NewAnalysis(stream, ChartTypeEnumDto.ColumnChart);
        // The analysis control is looked up by component id. It must be the common control,
        // holding just this component, with labels taken from the axis columns' names.
        var control = (await _client.GetAsync($"{Api}GetAnalysisControlByComponentId/{id}").Read<ControlWithComponentsDto>()).Data;
        Assert.Equal(ApiFactory.CommonControlId, control.Id);
        Assert.NotNull(control.Configuration);
        var component = Assert.Single(control.ComponentList);
        Assert.Equal((id, ChartTypeEnumDto.ColumnChart, "Region", "Qty", true), (component.Id, component.ChartTypeID, component.FirstXAxisLabel, component.YAxisLabel, component.IsQueryDependent));
    }

    /// <summary>
    /// Pie rows are NewPie, label and value. The other one-axis types put 0 and OneAxisMode around
    /// the label, and ColumnWithLineChart repeats each group once as column and once as line. The
    /// values are Qty sums per region: East 4 + 9 = 13, North 9, South 17, and West 6 with its NULL
    /// left out.
    /// </summary>
    [Theory]
    [InlineData(ChartTypeEnumDto.PieChart, false, "NewPie|East|13,NewPie|North|9,NewPie|South|17,NewPie|West|6")]
    [InlineData(ChartTypeEnumDto.ColumnChart, false, "0|East|OneAxisMode|13,0|North|OneAxisMode|9,0|South|OneAxisMode|17,0|West|OneAxisMode|6")]
    [InlineData(ChartTypeEnumDto.LineChart, false, "0|East|OneAxisMode|13,0|North|OneAxisMode|9,0|South|OneAxisMode|17,0|West|OneAxisMode|6")]
    [InlineData(ChartTypeEnumDto.DonutChart, false, "0|East|OneAxisMode|13,0|North|OneAxisMode|9,0|South|OneAxisMode|17,0|West|OneAxisMode|6")]
    [InlineData(ChartTypeEnumDto.ColumnWithLineChart, false, "0|East|OneAxisMode|13|column,0|East|OneAxisMode|13|line,0|North|OneAxisMode|9|column,0|North|OneAxisMode|9|line," +
        "0|South|OneAxisMode|17|column,0|South|OneAxisMode|17|line,0|West|OneAxisMode|6|column,0|West|OneAxisMode|6|line")]
    [InlineData(ChartTypeEnumDto.StackedChart, true, TwoAxes)]
    [InlineData(ChartTypeEnumDto.SankeyDiagram, true, TwoAxes)]
    [InlineData(ChartTypeEnumDto.SplitPackedBubbleChart, true, TwoAxes)]
    [InlineData(ChartTypeEnumDto.HeatMapChart, true, TwoAxes)]
    public async Task ChartDataOfEachChartTypeIsComputedFromTheRowsWithItsConfiguration(ChartTypeEnumDto type, bool secondAxis, string expected)
    {
        var stream = await NewStream();
        // Guid.Empty clears the second axis for the one-axis types; the two-axis types get
        // Product.
        var id = await NewAnalysis(stream, type, x => x.SecondXAxisId = secondAxis ? stream.Product : Guid.Empty);
        Assert.Equal(expected, await Rows(id));
        var data = (await ChartData(id)).Data;
        // The configuration arrives both as JSON text and as an object. Reparsing both into
        // JObject and printing them makes the comparison ignore formatting.
        Assert.Equal(JObject.Parse(data.ComponentConfigurationAsJson).ToString(), JObject.FromObject(data.ComponentConfigurationObject).ToString());
        Assert.NotNull(data.ComponentConfiguration);
    }

    [Fact]
    public async Task ChartDataOfAnAnalysisWithoutAxesIsAnErrorAnswer()
    {
        var stream = await NewStream();
        // Created but never updated, so the component has no axes.
        var created = await _client.PostJson(Api + "CreateAnalysisComponent", new CreateAnalysisComponentDto { DynamicStreamId = stream.Id, NameEn = "en", NameAr = "ar", ChartType = ChartTypeEnumDto.PieChart }).Read<AnalysisComponentDto>();
        var response = await _client.PostJson($"dashboardApi/Component/GetChartData?componentId={created.Data.Id}&ControlID={ApiFactory.CommonControlId}", new List<FilterValueDto>());
        // Task.FromResult wraps the already awaited response, so the Read extension, which takes a
        // task, can parse its error body.
        var body = await Task.FromResult(response).Read<ApiErrorDto>();
        Assert.False(response.IsSuccessStatusCode);
        Assert.False(string.IsNullOrEmpty(body.ErrorMessage));
    }

    /// <summary>
    /// Week labels are year, month and week of the month. 2024-03-10 falls in week 2 and 2024-03-11
    /// in week 3, so weeks here begin on Monday. The last Week group is empty because its only sale
    /// has a NULL Qty. Month sums such as 2024-02 are 7 + 2 + 4 = 13, and Year 2024 is 8 + 13 + 16
    /// = 37.
    /// </summary>
    [Theory]
    [InlineData(DateGroupingEnumDto.Week, "0|2024-01-1|OneAxisMode|5,0|2024-01-3|OneAxisMode|3,0|2024-02-1|OneAxisMode|7,0|2024-02-3|OneAxisMode|2,0|2024-02-5|OneAxisMode|4," +
        "0|2024-03-2|OneAxisMode|9,0|2024-03-3|OneAxisMode|1,0|2024-03-5|OneAxisMode|6,0|2025-01-1|OneAxisMode|8,0|2025-01-3|OneAxisMode|")]
    [InlineData(DateGroupingEnumDto.Month, "0|2024-01|OneAxisMode|8,0|2024-02|OneAxisMode|13,0|2024-03|OneAxisMode|16,0|2025-01|OneAxisMode|8")]
    [InlineData(DateGroupingEnumDto.Year, "0|2024|OneAxisMode|37,0|2025|OneAxisMode|8")]
    public async Task ADateAxisIsGroupedByTheChosenPeriodInDateOrder(DateGroupingEnumDto grouping, string expected)
    {
        var stream = await NewStream();
        var id = await NewAnalysis(stream, ChartTypeEnumDto.LineChart, x => (x.FirstXAxisId, x.DateGrouping) = (stream.SaleDate, grouping));
        Assert.Equal(expected, await Rows(id));
    }

    /// <summary>
    /// Grouped by Product over Price: A sells at 10 in four rows, B at 20 in three and C at 5 in
    /// three. So Count is 4,3,3, Avg 10,20,5 and Sum 40,60,15. CountDistinct is 1 for each, as
    /// every product has a single price.
    /// </summary>
    [Theory]
    [InlineData(MeasureCalculationEnumDto.Count, "4,3,3")]
    [InlineData(MeasureCalculationEnumDto.Avg, "10,20,5")]
    [InlineData(MeasureCalculationEnumDto.Sum, "40,60,15")]
    [InlineData(MeasureCalculationEnumDto.CountDistinct, "1,1,1")]
    public async Task EachMeasureCalculationAggregatesTheMeasurePerGroup(MeasureCalculationEnumDto calculation, string expected)
    {
        var stream = await NewStream();
        var id = await NewAnalysis(stream, ChartTypeEnumDto.PieChart, x => (x.FirstXAxisId, x.YAxisId, x.MeasureCalculation) = (stream.Product, stream.Price, calculation));
        // The expected rows pair products A, B and C, in that order, with the listed values.
        Assert.Equal(string.Join(",", new[] { "A", "B", "C" }.Zip(expected.Split(','), (p, v) => $"NewPie|{p}|{v}")), await Rows(id));
    }

    /// <summary>
    /// Two groups are kept from the region sums East 13, North 9, South 17 and West 6. Top gives
    /// South then East, and Lowest gives West then North; mode 0 or 1 changes neither result.
    /// </summary>
    [Theory]
    [InlineData(LimitResultModeEnumDto.Top, 0, "South|17,East|13")]
    [InlineData(LimitResultModeEnumDto.Lowest, 0, "West|6,North|9")]
    [InlineData(LimitResultModeEnumDto.Top, 1, "South|17,East|13")]
    [InlineData(LimitResultModeEnumDto.Lowest, 1, "West|6,North|9")]
    public async Task ALimitKeepsTheTopOrLowestGroupsInEachMode(LimitResultModeEnumDto operation, int mode, string expected)
    {
        var stream = await NewStream();
        var id = await NewAnalysis(stream, ChartTypeEnumDto.PieChart, x => (x.LimitResultOperation, x.LimitResultMode, x.LimitRowCount) = (operation, (TopOptionModeEnumDto)mode, 2));
        Assert.Equal(string.Join(",", expected.Split(',').Select(x => "NewPie|" + x)), await Rows(id));
    }

    [Fact]
    public async Task FilterValuesTheFilterConditionAndTheControlIdNarrowTheQuery()
    {
        var stream = await NewStream();
        // The Where compares Qty with the OracleControlID sent on each request. The
        // FilterCondition keeps product A rows along with any empty Product.
        var id = await NewAnalysis(stream, ChartTypeEnumDto.ColumnChart, x => (x.Where, x.FilterCondition) = ("Qty > [oraclecontrolid]", "Product = 'A' OR Product IS EMPTY"));
        // A single value holding North,South selects both regions through the stream's Region text
        // filter.
        var regions = new List<FilterValueDto> { new() { Id = stream.RegionFilter, Values = ["North,South"], Type = FilterTypeEnumDto.NewText } };
        // With 4, rows need Qty > 4, Product A and region North or South, which leaves row 1
        // (North, 5) and row 3 (South, 7). With 5 only the South row remains.
        Assert.Equal("0|North|OneAxisMode|5,0|South|OneAxisMode|7", await Rows(id, regions, 4));
        Assert.Equal("0|South|OneAxisMode|7", await Rows(id, regions, 5));
    }
}
