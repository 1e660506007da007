/*
 * Renders the library's screens with bUnit while DashboardService's client sends its requests to
 * the factory's in-process server, so the API and its database answer. Each test first builds data
 * as the same user, through the API (NewStream, then NewAnalysis on top of it) or straight into
 * the database. It then renders a screen from Ui(), acts on it and checks the markup, the messages
 * the screen reported, or the JSON a chart module's createLinechart received. _user, _messages and
 * _dialog hold the state a test shares with its screens; xUnit makes a new instance for each test,
 * so none of these carry over between tests.
 */
using Bunit;
using ClosedXML.Excel;
using Dashboard.Domain.Models.Controls;
using Dashboard.Domain.Models.Enums;
using Dashboard.Domain.Models.Filters;
using Dashboard.Dto.AnalysisComponent;
using Dashboard.Dto.Dashboard;
using Dashboard.Dto.DynamicStream;
using Dashboard.Dto.Enums;
using Dashboard.Dto.Filters;
using Dashboard.Infrastructure;
using Dashboard.Dto.Charts;
using Dashboard.Dto.Controls;
using Dashboard.UiComponents.APIClients;
using Dashboard.UiComponents.Components.BaseComponents;
using Dashboard.UiComponents.Components.Charts;
using Dashboard.UiComponents.Components.Controls;
using Dashboard.UiComponents.Components.Dashboards;
using Dashboard.UiComponents.Components.Stream.StreamAnalysis;
using Dashboard.UiComponents.Components.Stream.StreamConfiguration;
using Dashboard.UiComponents.Components.Stream.StreamFilter;
using Dashboard.UiComponents.Extenstions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.Data.SqlClient;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using System.Globalization;

namespace Dashboard.Tests;

/// <summary>
/// The library's screens as the example host mounts them, with DashboardService calling the real API
/// (and its SQL Server stand-in) in the factory as one user.
/// </summary>
public class UiHostTests(ApiFactory factory) : IClassFixture<ApiFactory>
{
    /// <summary>
    /// Prefix of the chart module paths; a test adds the script name and ".js" to set up the module
    /// its chart imports.
    /// </summary>
    private const string Charts = "/_content/Stingray.Dashboard.Components/ChartJs/";
    /// <summary>
    /// The same id is the token the screens read from localStorage and the user of ClientFor, so
    /// data made through the client is the data the screens see.
    /// </summary>
    private readonly Guid _user = Guid.NewGuid();
    /// <summary>
    /// Each message the screens report, as "Level:text", for example "Success:StreamCreated".
    /// </summary>
    private readonly List<string> _messages = new();
    /// <summary>
    /// The last fragment a screen passed to the dialog callback; tests render it on its own to
    /// reach the dialog's inputs and buttons.
    /// </summary>
    private RenderFragment _dialog;

    /// <summary>A bUnit context with the host's part: the consumers, the user's token and the cascading values.</summary>
    private BunitContext Ui()
    {
        var ui = new BunitContext();
        ui.JSInterop.Mode = JSRuntimeMode.Loose;
        // Every getItem("bearerToken") returns the user id, so every request the screens send
        // carries it.
        ui.JSInterop.Setup<string>("localStorage.getItem", "bearerToken").SetResult(_user.ToString());
        // Series limit read from configuration; 50 leaves the three data rows well under it, and
        // the Sankey test lowers it to 2.
        ui.Services.AddSingleton<IConfiguration>(new ConfigurationBuilder().AddInMemoryCollection(new Dictionary<string, string> { ["SeriesCount"] = "50" }).Build());
        ui.Services.AddDashboardConsumers(new Uri("http://localhost/"), true, "");
        // CreateHandler routes requests into the test server without a network hop.
        ui.Services.AddHttpClient<DashboardService>().ConfigurePrimaryHttpMessageHandler(() => factory.Server.CreateHandler());
        // Any confirmation the screens ask through this callback is answered true at once.
        ui.RenderTree.Add<CascadingValue<Func<string, string, bool, ValueTask<bool>>>>(p => p.Add(x => x.Value, (_, _, _) => ValueTask.FromResult(true)));
        // Records each message the screens report, keeping level and text and dropping the third
        // argument.
        ui.RenderTree.Add<CascadingValue<Func<UiMessageLevelEnumDto, string, string, Task>>>(p => p.Add(x => x.Value, (level, text, _) => { _messages.Add($"{level}:{text}"); return Task.CompletedTask; }));
        ui.RenderTree.Add<CascadingValue<Action<bool>>>(p => p.Add(x => x.Value, _ => { }));
        // Keeps the dialog content instead of showing it; the title argument is ignored.
        ui.RenderTree.Add<CascadingValue<Action<RenderFragment, string>>>(p => p.Add(x => x.Value, (content, _) => _dialog = content));
        // A named cascading value, so only parameters asking for "DashboardAddedEvent" receive it.
        ui.RenderTree.Add<CascadingValue<Func<Task>>>(p => p.Add(x => x.Value, () => Task.CompletedTask).Add(x => x.Name, "DashboardAddedEvent"));
        return ui;
    }

    /// <summary>
    /// Three data rows under a header: North totals 8 (A 5, B 3) and South 7 (A 7). The expected
    /// chart strings in the tests come from these numbers.
    /// </summary>
    private static byte[] Workbook()
    {
        using var book = new XLWorkbook();
        var sheet = book.AddWorksheet("Sales");
        object[][] rows = [["Region", "Product", "Amount"], ["North", "A", 5], ["North", "B", 3], ["South", "A", 7]];
        for (var r = 0; r < rows.Length; r++)
            for (var c = 0; c < 3; c++)
                sheet.Cell(r + 1, c + 1).Value = XLCellValue.FromObject(rows[r][c]);
        using var file = new MemoryStream();
        book.SaveAs(file);
        return file.ToArray();
    }

    /// <summary>The workbook's stream, made through the API into the SQL Server stand-in: its id and its columns' ids by name.
    /// <paramref name="moreRows"/> (Region, Product, Amount values) are added to its table.</summary>
    private async Task<(Guid Id, Dictionary<string, Guid> Columns)> NewStream(string moreRows = null)
    {
        var api = factory.ClientFor(_user);
        var form = new MultipartFormDataContent { { new ByteArrayContent(Workbook()), "File", "sales.xlsx" } };
        var preview = (await api.PostAsync("dashboardApi/Stream/UploadStreamFile", form).Read<StreamFilePreviewDto>()).Data;
        // "Ui" plus eight hex digits of a new GUID gives each call its own table name.
        var table = "Ui" + Guid.NewGuid().ToString("N")[..8];
        // Header and FileId come from the upload's preview, so the stream is created from the file
        // just sent.
        var stream = (await api.PostJson("dashboardApi/Stream/CreateStreamFromFile", new CreateStreamFromFileUploadDto { StreamNameEn = "Sales", StreamNameAr = "Sales",
            TableName = table, TableShortName = "ui", DataSourceId = ApiFactory.SqlServerDataSourceId, FileId = preview.FileId, Header = preview.Header }).Read<DynamicStreamDto>()).Data;
        // Extra rows go straight into the new table after it is created, so the stream's details
        // still list only the workbook's columns.
        if (moreRows != null)
        {
            await using var connection = new SqlConnection(factory.SqlServerConnectionString);
            await connection.OpenAsync();
            await new SqlCommand($"INSERT INTO {table} (Region, Product, Amount) VALUES {moreRows}", connection).ExecuteNonQueryAsync();
        }
        var details = (await api.GetAsync($"dashboardApi/Stream/GetStreamDetails/{stream.Id}").Read<DynamicStreamDetailsDto>()).Data;
        // Measures and dimensions merged into one map from column name to column id; a name
        // present in both would throw.
        return (stream.Id, details.Measures.Concat(details.Dimensions).ToDictionary(x => x.ColumnName, x => x.Id));
    }

    /// <summary>An analysis of Amount summed by Region (and Product as its second axis, where the chart has one).</summary>
    private async Task<Guid> NewAnalysis(ChartTypeEnumDto type, bool secondAxis = true, string moreRows = null)
    {
        var (stream, columns) = await NewStream(moreRows);
        var api = factory.ClientFor(_user);
        // Creating an analysis gives it a name, stream and chart type but no axes; the update
        // right after sets them.
        var id = (await api.PostJson("dashboardApi/AnalysisComponent/CreateAnalysisComponent", new CreateAnalysisComponentDto { DynamicStreamId = stream, NameEn = "Sales", NameAr = "Sales", ChartType = type }).Read<AnalysisComponentDto>()).Data.Id;
        // Guid.Empty as the second axis is how an analysis without one is stored; the update's
        // answer is not read.
        await api.PostJson("dashboardApi/AnalysisComponent/UpdateAnalysisComponent", new AnalysisComponentDetailsDto { Id = id, NameEn = "Sales", NameAr = "Sales", ChartType = type, DynamicStreamId = stream,
            FirstXAxisId = columns["Region"], SecondXAxisId = secondAxis ? columns["Product"] : Guid.Empty, YAxisId = columns["Amount"], MeasureCalculation = MeasureCalculationEnumDto.Sum });
        return id;
    }

    /// <summary>Runs an event on an element found anew each try: the screens render again as their requests finish.</summary>
    private static async Task Act(Func<Task> act)
    {
        // Retries only UnknownEventHandlerIdException, waiting 100 ms each time. The filter holds
        // for i = 0 to 49; the 51st failure escapes, so a lost handler waits about 5 seconds
        // before failing the test.
        for (var i = 0; ; i++)
            try { await act(); return; }
            catch (Bunit.Rendering.UnknownEventHandlerIdException) when (i < 50) { await Task.Delay(100); }
    }

    [Fact]
    public async Task AStreamIsCreatedAndUpdatedInTheEditor()
    {
        var api = factory.ClientFor(_user);
        var table = "Editor" + Guid.NewGuid().ToString("N")[..8];
        await using (var connection = new SqlConnection(factory.SqlServerConnectionString))
        {
            await connection.OpenAsync();
            // The table is made directly in the database with two text, two numeric and one date
            // column, so the editor finds it by name.
            await new SqlCommand($"CREATE TABLE {table} (Region NVARCHAR(50), City NVARCHAR(50), Amount FLOAT, Qty INT, SaleDate DATETIME)", connection).ExecuteNonQueryAsync();
        }
        using var ui = Ui();
        // An empty stream id opens the editor for a new stream.
        var editor = ui.Render<StreamConfigurationDetailsComponent>(p => p.Add(x => x.StreamId, Guid.Empty));
        // The data source options arrive after the first render; submitting before they are there
        // would not test the validation.
        editor.WaitForElement("#dataSource option:not([hidden])", TimeSpan.FromSeconds(30));
        await Act(() => editor.Find("form").SubmitAsync());
        // The empty form's four validation messages, in this order.
        editor.WaitForAssertion(() => Assert.Equal(["Table datasource", "Table name", "Stream name en", "Stream name ar"], editor.FindAll(".text-danger").Select(x => x.TextContent)), TimeSpan.FromSeconds(30));
        foreach (var (field, value) in new[] { ("#dataSource", ApiFactory.SqlServerDataSourceId.ToString()), ("#tableName", table), ("#tableShortName", "ed"), ("#streamNameEn", "Sales"), ("#streamNameAr", "Sales") })
            await Act(() => editor.Find(field).ChangeAsync(new() { Value = value }));
        // The button's text is the label the component renders, and clicking it looks the table up
        // and lists its columns as suggestions.
        await Act(() => editor.FindAll("button").Single(x => x.TextContent == "SearchToCheckTable").ClickAsync(new()));

        // Every suggested column is taken: the numbers as measures, the text as dimensions, the date as a date dimension.
        editor.WaitForElement(".card-suggestion-item button", TimeSpan.FromSeconds(30));
        // Each click takes one suggestion and removes its card, so the count is read again every
        // time until none are left.
        while (editor.FindAll(".card-suggestion-item button").Count > 0)
            await Act(() => editor.Find(".card-suggestion-item button").ClickAsync(new()));
        await Act(() => editor.Find("form").SubmitAsync());
        editor.WaitForAssertion(() => Assert.Contains("Success:StreamCreated", _messages), TimeSpan.FromSeconds(30));

        var id = (await api.GetAsync("dashboardApi/Stream/GetStreams").Read<List<DynamicStreamDto>>()).Data.Single(x => x.TableName == table).Id;
        var created = (await api.GetAsync($"dashboardApi/Stream/GetStreamDetails/{id}").Read<DynamicStreamDetailsDto>()).Data;
        // Order() makes the check independent of the order the API returns columns in.
        Assert.Equal(["Amount", "Qty"], created.Measures.Select(x => x.ColumnName).Order());
        Assert.Equal(["City", "Region"], created.Dimensions.Select(x => x.ColumnName).Order());
        Assert.Equal("SaleDate", created.DateDimensions.Single().ColumnName);

        // Opened again, filled in: renamed, one measure dropped.
        var again = ui.Render<StreamConfigurationDetailsComponent>(p => p.Add(x => x.StreamId, id));
        again.WaitForAssertion(() => Assert.Equal("Sales", again.Find("#streamNameEn").GetAttribute("value")), TimeSpan.FromSeconds(30));
        await Act(() => again.Find("#streamNameEn").ChangeAsync(new() { Value = "Sales by region" }));
        // The first delete button removes one measure; the update check expects a single measure
        // to remain.
        await Act(() => again.Find("button.btn-danger").ClickAsync(new()));
        // The dimension card showing City is switched to SaleDate, leaving Region and SaleDate as
        // dimensions.
        await Act(() => again.Find(".col-card select[title=City]").ChangeAsync(new() { Value = "SaleDate" }));
        await Act(() => again.Find("form").SubmitAsync());
        again.WaitForAssertion(() => Assert.Contains("Success:StreamUpdated", _messages), TimeSpan.FromSeconds(30));

        var updated = (await api.GetAsync($"dashboardApi/Stream/GetStreamDetails/{id}").Read<DynamicStreamDetailsDto>()).Data;
        Assert.Equal("Sales by region", updated.StreamNameEn);
        Assert.Single(updated.Measures);
        Assert.Equal(2, updated.Dimensions.Count);
        // SaleDate, moved from a date dimension to an ordinary one, keeps the Date column type.
        Assert.Equal(ColumnTypeEnumDto.Date, updated.Dimensions.Single(x => x.ColumnName == "SaleDate").ColumnType);
    }

    [Fact]
    public async Task AnUploadedWorkbookShowsItsPreview()
    {
        using var ui = Ui();
        var page = ui.Render<StreamFromExcel>();
        // The file input exists only once the page has loaded, so it is waited for before the
        // upload.
        page.WaitForAssertion(() => Assert.NotNull(page.FindComponent<InputFile>()), TimeSpan.FromSeconds(30));

        page.FindComponent<InputFile>().UploadFiles(InputFileContent.CreateFromBinary(Workbook(), "sales.xlsx"));

        // The first preview row is the first data row of the workbook, with 5 shown as text.
        page.WaitForAssertion(() => Assert.Equal(["North", "A", "5"], page.FindAll("tbody tr").First().QuerySelectorAll("td").Select(x => x.TextContent.Trim())), TimeSpan.FromSeconds(30));
        Assert.Contains("Region", page.Markup);
    }

    [Fact]
    public async Task AStreamFilterIsAddedFromTheFilterScreen()
    {
        var (stream, _) = await NewStream();
        using var ui = Ui();
        var page = ui.Render<StreamFilterComponent>(p => p.Add(x => x.dynamicStreamId, stream));
        // The form is shown once the markup holds display: block; acting before that would find no
        // inputs.
        page.WaitForAssertion(() => Assert.Contains("display: block", page.Markup), TimeSpan.FromSeconds(30));

        // The screen renders again as its requests finish: an element found just before may have lost its handler.
        void Act(Action act) { for (var i = 0; ; i++) try { act(); return; } catch (Bunit.Rendering.UnknownEventHandlerIdException) when (i < 50) { Thread.Sleep(100); } }
        Act(() => page.Find("input[placeholder='Name En']").Change("Region"));
        Act(() => page.Find("input[placeholder='Name Ar']").Change("Region"));
        // Choosing MultiSelect brings in the extra selects the next loop fills.
        Act(() => page.Find("select").Change("MultiSelect"));
        // The first select inside the cards is left as it is; the next four are set to Region.
        for (var i = 1; i < 5; i++)
            Act(() => page.FindAll(".card select")[i].Change("Region"));
        Act(() => page.Find(".card button.btn-primary").Click());

        page.WaitForAssertion(() => Assert.Contains("Success:", string.Join(",", _messages)), TimeSpan.FromSeconds(30));
        var saved = (await factory.ClientFor(_user).GetAsync($"dashboardApi/Filter/GetFiltersByDynamicStreamId/{stream}/false").Read<GetNewFiltersDetailsDto>()).Data;
        // Region appears somewhere in the stream's saved filters, whichever filter list holds it.
        Assert.Contains("Region", Newtonsoft.Json.JsonConvert.SerializeObject(saved));
    }

    [Theory]
    [InlineData(ChartTypeEnumDto.PieChart, "PieChart", false, "\"name\":\"North\",\"y\":8.0")]
    [InlineData(ChartTypeEnumDto.ColumnChart, "LineChart", true, "\"data\":[5.0,7.0],\"rowno\":[\"North\",\"South\"],\"name\":\"A\"")]
    [InlineData(ChartTypeEnumDto.LineChart, "LineChart", true, "\"data\":[5.0,7.0],\"rowno\":[\"North\",\"South\"],\"name\":\"A\"")]
    [InlineData(ChartTypeEnumDto.StackedChart, "LineChart", true, "\"data\":[5.0,7.0],\"rowno\":[\"North\",\"South\"],\"name\":\"A\"")]
    [InlineData(ChartTypeEnumDto.ColumnWithLineChart, "ColumnWithline", true, "\"type\":\"line\"")]
    [InlineData(ChartTypeEnumDto.SankeyDiagram, "SankeyDiagram", true, "{\"from\":\"North\",\"to\":\"A\",\"y\":5.0}")]
    [InlineData(ChartTypeEnumDto.DonutChart, "DonutChart", true, "{\"name\":\"North\",\"categories\":[\"A\",\"B\"],\"data\":[5.0,3.0]}")]
    [InlineData(ChartTypeEnumDto.SplitPackedBubbleChart, "SplitPackedBubbleChart", true, "{\"name\":\"A\",\"value\":7.0}")]
    [InlineData(ChartTypeEnumDto.SplitPackedBubbleChart, "SplitPackedBubbleChart", false, "{\"name\":\"North\",\"value\":8.0}")]
    [InlineData(ChartTypeEnumDto.HeatMapChart, "HeatmapChart", false, "{\"code\":\"North\",\"value\":8}")]
    public async Task EachChartTypeIsDrawnFromTheTablesRows(ChartTypeEnumDto type, string script, bool secondAxis, string drawn)
    {
        var analysis = await NewAnalysis(type, secondAxis);
        using var ui = Ui();
        var chart = ui.JSInterop.SetupModule(Charts + script + ".js");
        chart.SetupVoid("createLinechart", _ => true);

        var page = ui.Render<StreamAnalysisChartComponent>(p => p.Add(x => x.AnalysisComponentId, analysis));

        // Arguments[1] is the JSON handed to the chart module; the expected fragment is traced
        // from the workbook, for example Pie by Region gives North 5 + 3 = 8.0 and Sankey gives
        // North to A with 5.0.
        page.WaitForAssertion(() => Assert.Contains(drawn, (string)chart.VerifyInvoke("createLinechart").Arguments[1]), TimeSpan.FromSeconds(30));
        // The form's Y axis select shows the stored Y axis.
        var y = (await factory.ClientFor(_user).GetAsync($"dashboardApi/AnalysisComponent/GetStreamAnalysisByComponentId/{analysis}").Read<AnalysisComponentDetailsDto>()).Data.YAxisId.ToString();
        // Of the form's selects, the one that has the stored Y axis among its options must show it
        // as selected.
        Assert.Equal(y, page.FindAll("form select").Single(x => x.QuerySelector($"option[value='{y}']") != null).GetAttribute("value"));

        // Switched to its first mode, the chart is drawn the same.
        await page.InvokeAsync(() => page.FindComponent<ChartBase>().Instance.SetCurrentMode(0));
        Assert.Contains(drawn, (string)chart.Invocations["createLinechart"].Last().Arguments[1]);
    }

    [Theory]
    [InlineData(ChartTypeEnumDto.DonutChart, "DonutChart", true, "{\"name\":\"East\",\"categories\":[\"A\"],\"data\":[2.5]}", "{\"name\":\"West\",\"categories\":[],\"data\":[]}")]
    [InlineData(ChartTypeEnumDto.SankeyDiagram, "SankeyDiagram", true, "{\"from\":\"East\",\"to\":\"A\",\"y\":2.5}", "{\"from\":\"North\",\"to\":\"A\",\"y\":5.0}")]
    [InlineData(ChartTypeEnumDto.HeatMapChart, "HeatmapChart", false, "{\"code\":\"East\",\"value\":2}", "{\"code\":\"North\",\"value\":8}")]
    public async Task ChartsReadFractionsInAnyCultureAndSkipRowsWithoutRegionOrAmount(ChartTypeEnumDto type, string script, bool secondAxis, string east, string other)
    {
        // East/A 2.5 has a fraction, the NULL region row and the West row with NULL amount each
        // miss one of the charted columns.
        var analysis = await NewAnalysis(type, secondAxis, "('East', 'A', 2.5), (NULL, 'A', 4), ('West', 'B', NULL)");
        var culture = CultureInfo.CurrentCulture;
        // de-DE writes 2.5 as "2,5", so culture-based conversion would put the wrong number into
        // the JSON.
        CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = new CultureInfo("de-DE");
        try
        {
            using var ui = Ui();
            var chart = ui.JSInterop.SetupModule(Charts + script + ".js");
            chart.SetupVoid("createLinechart", _ => true);
            var page = ui.Render<StreamAnalysisChartComponent>(p => p.Add(x => x.AnalysisComponentId, analysis));
            // East appears with its fractional value; Heatmap shows it as 2 in its integer field.
            page.WaitForAssertion(() => Assert.Contains(east, (string)chart.VerifyInvoke("createLinechart").Arguments[1]), TimeSpan.FromSeconds(30));
            // The other rows still draw: West stays with empty categories in Donut, and North
            // keeps its values in Sankey and Heatmap.
            Assert.Contains(other, (string)chart.Invocations["createLinechart"].Last().Arguments[1]);
        }
        finally
        {
            // Both cultures are set back to the saved current culture.
            CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = culture;
        }
    }

    [Fact]
    public async Task AClickedSliceAfterARowWithoutRegionGivesItsOwnRegion()
    {
        var analysis = await NewAnalysis(ChartTypeEnumDto.PieChart, false, "(NULL, 'A', 4)");
        using var ui = Ui();
        var clicked = new List<string>();
        // The host's point-click callback; only the category is kept.
        ui.RenderTree.Add<CascadingValue<Action<double, double, string>>>(p => p.Add(x => x.Value, (_, _, category) => clicked.Add(category)));
        var chart = ui.JSInterop.SetupModule(Charts + "PieChart.js");
        chart.SetupVoid("createLinechart", _ => true);
        var page = ui.Render<StreamAnalysisChartComponent>(p => p.Add(x => x.AnalysisComponentId, analysis));
        page.WaitForAssertion(() => Assert.Contains("North", (string)chart.VerifyInvoke("createLinechart").Arguments[1]), TimeSpan.FromSeconds(30));

        // Point 0 is the first slice; with the NULL-region row added, the category must still be
        // North and not shift to another row's value.
        await page.InvokeAsync(() => page.FindComponent<PieChart>().Instance.PointClickEvent(0, "Sales", 10, 20));
        Assert.Equal(["North"], clicked);
    }

    [Fact]
    public async Task ASankeyOverTheLimitIsDrawnOnceAConditionBringsItWithin()
    {
        var analysis = await NewAnalysis(ChartTypeEnumDto.SankeyDiagram);
        using var ui = Ui();
        // The configuration was registered as a built instance in Ui(), so setting its key here
        // lowers the limit the chart reads.
        ui.Services.GetRequiredService<IConfiguration>()["SeriesCount"] = "2";
        var chart = ui.JSInterop.SetupModule(Charts + "SankeyDiagram.js");
        IRenderedComponent<StreamAnalysisChartComponent> page = null;
        var containerWhenDrawn = -1;
        // Runs for each draw and keeps the number of chart containers present when the last draw
        // happened.
        chart.SetupVoid("createLinechart", _ => { containerWhenDrawn = page.FindAll("figure [id^=container-]").Count; return true; });
        page = ui.Render<StreamAnalysisChartComponent>(p => p.Add(x => x.AnalysisComponentId, analysis));
        // Three Sankey links (North to A, North to B, South to A) exceed the limit of 2, so an
        // empty series is drawn and the warning shown.
        page.WaitForAssertion(() => Assert.Contains("\"series\":[]", (string)chart.VerifyInvoke("createLinechart").Arguments[1]), TimeSpan.FromSeconds(30));
        Assert.Contains("The data returned is too large to display.", page.Markup);

        SubmitRegionIsNorth(page);

        // Region = North leaves two links, within the limit, so the real series is drawn.
        page.WaitForAssertion(() => Assert.Contains("{\"from\":\"North\",\"to\":\"B\",\"y\":3.0}", (string)chart.Invocations["createLinechart"].Last().Arguments[1]), TimeSpan.FromSeconds(30));
        // Exactly one chart container was in the markup at the time of that draw.
        Assert.Equal(1, containerWhenDrawn);
    }

    [Fact]
    public async Task AModeSwitchAfterAFailedFirstLoadLoadsTheSwitchedChart()
    {
        var analysis = await NewAnalysis(ChartTypeEnumDto.PieChart, false);
        using var ui = Ui();
        ui.RenderTree.Add<CascadingValue<ControlConfigurationDto>>(p => p.Add(x => x.Value, new ControlConfigurationDto()));
        var chart = ui.JSInterop.SetupModule(Charts + "PieChart.js");
        chart.SetupVoid("createLinechart", _ => true);
        // The component's own id is new, so the first LoadData call reports an error; the analysis
        // only appears in SwitchComponents.
        var page = ui.Render<MainChartComponent>(p => p.Add(x => x.Control, new ControlWithComponentsDto { Id = ApiFactory.CommonControlId, Configuration = new(), Modes = new() })
            .Add(x => x.Component, new Dashboard.Dto.DataRequest.ComponentDataDto { Id = Guid.NewGuid(), SwitchComponents = [analysis.ToString()] }));
        await page.InvokeAsync(() => page.Instance.LoadData(new()));
        Assert.Contains(_messages, x => x.StartsWith("Error:"));

        // Switching to mode 0 loads the switched analysis and draws its pie even though the first
        // load failed.
        await page.InvokeAsync(() => page.Instance.SetCurrentMode(0));
        page.WaitForAssertion(() => Assert.Contains("\"name\":\"North\",\"y\":8.0", (string)chart.VerifyInvoke("createLinechart").Arguments[1]), TimeSpan.FromSeconds(30));
    }

    [Fact]
    public async Task ATickStaysOnItsAnalysisAndADeletedAnalysisLeavesTheSelection()
    {
        var (stream, _) = await NewStream();
        foreach (var name in new[] { "First", "Second" })
            await factory.ClientFor(_user).PostJson("dashboardApi/AnalysisComponent/CreateAnalysisComponent", new CreateAnalysisComponentDto { DynamicStreamId = stream, NameEn = name, NameAr = name, ChartType = ChartTypeEnumDto.PieChart });
        using var ui = Ui();
        var page = ui.Render<StreamAnalysisComponent>(p => p.Add(x => x.DynamicStreamId, stream));
        page.WaitForElement("tbody tr", TimeSpan.FromSeconds(30));
        // Finds a row by its first cell's text, then an element inside it; rows are looked up
        // again each time because the table re-renders.
        AngleSharp.Dom.IElement Row(string name, string selector) => page.FindAll("tbody tr").Single(x => x.QuerySelector("td").TextContent == name).QuerySelector(selector);

        // Ticking First must not tick Second.
        await Act(() => Row("First", "input").ChangeAsync(new()));
        Assert.True(Row("First", "input").HasAttribute("checked"));
        Assert.False(Row("Second", "input").HasAttribute("checked"));
        await Act(() => Row("First", "button.delet-btn").ClickAsync(new()));

        page.WaitForAssertion(() => Assert.Single(page.FindAll("tbody tr")), TimeSpan.FromSeconds(30));
        Assert.False(Row("Second", "input").HasAttribute("checked"));
        // With the ticked analysis deleted nothing is selected, so the add button is disabled.
        Assert.True(page.Find("#button-addon2").HasAttribute("disabled"));
    }

    /// <summary>Adds the rule Region = North in the analysis's query builder and submits it.</summary>
    private static void SubmitRegionIsNorth(IRenderedComponent<StreamAnalysisChartComponent> page)
    {
        // Each step changes a control the query builder renders after the previous one, so the
        // order matters.
        page.Find(".e-add-rule").Click();
        page.Find(".e-rule-field").Change("Region");
        page.Find(".e-rule-operator").Change("equal");
        page.Find(".e-rule-value").Change("North");
        page.Find("form").Submit();
    }

    [Fact]
    public async Task AQueryConditionNarrowsTheChart()
    {
        var analysis = await NewAnalysis(ChartTypeEnumDto.PieChart, false);
        using var ui = Ui();
        var chart = ui.JSInterop.SetupModule(Charts + "PieChart.js");
        chart.SetupVoid("createLinechart", _ => true);
        var page = ui.Render<StreamAnalysisChartComponent>(p => p.Add(x => x.AnalysisComponentId, analysis));
        page.WaitForAssertion(() => Assert.Contains("South", (string)chart.VerifyInvoke("createLinechart").Arguments[1]), TimeSpan.FromSeconds(30));

        SubmitRegionIsNorth(page);

        // The last draw after the condition has no South slice.
        page.WaitForAssertion(() => Assert.DoesNotContain("South", (string)chart.Invocations["createLinechart"].Last().Arguments[1]), TimeSpan.FromSeconds(30));
        Assert.Contains("North", (string)chart.Invocations["createLinechart"].Last().Arguments[1]);

        // Opened again, the builder shows the saved rule.
        var reopened = ui.Render<StreamAnalysisChartComponent>(p => p.Add(x => x.AnalysisComponentId, analysis));
        reopened.WaitForAssertion(() => Assert.Equal("North", reopened.Find(".e-rule-value").GetAttribute("value")), TimeSpan.FromSeconds(30));
    }

    [Fact]
    public async Task ANewAnalysisDrawsOnceItsAxesAreSaved()
    {
        var (stream, columns) = await NewStream();
        // Created without axes, so nothing can be drawn until the form is filled.
        var analysis = (await factory.ClientFor(_user).PostJson("dashboardApi/AnalysisComponent/CreateAnalysisComponent", new CreateAnalysisComponentDto { DynamicStreamId = stream, NameEn = "Sales", NameAr = "Sales", ChartType = ChartTypeEnumDto.PieChart }).Read<AnalysisComponentDto>()).Data.Id;
        using var ui = Ui();
        var chart = ui.JSInterop.SetupModule(Charts + "PieChart.js");
        chart.SetupVoid("createLinechart", _ => true);
        var page = ui.Render<StreamAnalysisChartComponent>(p => p.Add(x => x.AnalysisComponentId, analysis));
        page.WaitForElement(".e-add-rule", TimeSpan.FromSeconds(30));

        // The first three form selects are first axis, Y axis and calculation, set in that order.
        await Act(() => page.FindAll("form select")[0].ChangeAsync(new() { Value = columns["Region"].ToString() }));
        await Act(() => page.FindAll("form select")[1].ChangeAsync(new() { Value = columns["Amount"].ToString() }));
        // The calculation select takes the enum member's name.
        await Act(() => page.FindAll("form select")[2].ChangeAsync(new() { Value = nameof(MeasureCalculationEnumDto.Sum) }));
        await Act(() => page.Find("form").SubmitAsync());

        page.WaitForAssertion(() => Assert.Contains("\"name\":\"North\",\"y\":8.0", (string)chart.VerifyInvoke("createLinechart").Arguments[1]), TimeSpan.FromSeconds(30));
        // No error was reported along the way.
        Assert.DoesNotContain(_messages, x => x.StartsWith("Error:"));
    }

    [Fact]
    public async Task AStreamFilterSetInThePanelNarrowsTheChart()
    {
        var analysis = await NewAnalysis(ChartTypeEnumDto.PieChart, false);
        var api = factory.ClientFor(_user);
        var stream = (await api.GetAsync($"dashboardApi/AnalysisComponent/GetStreamAnalysisByComponentId/{analysis}").Read<AnalysisComponentDetailsDto>()).Data.DynamicStreamId;
        // A text filter on Region, active, saved for the analysis's stream so the chart's panel
        // shows its input.
        await api.PostJson("dashboardApi/Filter/CreateFilter", new NewTextFilterDto { FilterType = NewFilterEnumDto.Text, DynamicStreamId = stream, NameEn = "Region", NameAr = "Region", ColumnName = "Region", ColumnType = ColumnTypeEnumDto.Text, IsActive = true });
        using var ui = Ui();
        var chart = ui.JSInterop.SetupModule(Charts + "PieChart.js");
        chart.SetupVoid("createLinechart", _ => true);
        var page = ui.Render<StreamAnalysisChartComponent>(p => p.Add(x => x.AnalysisComponentId, analysis));
        page.WaitForAssertion(() => Assert.Contains("South", (string)chart.VerifyInvoke("createLinechart").Arguments[1]), TimeSpan.FromSeconds(30));

        page.WaitForElement("input[name=textValue]", TimeSpan.FromSeconds(30)).Change("North");
        // Submitting the form applies the typed value to the chart's data.
        page.Find("form").Submit();

        page.WaitForAssertion(() => Assert.DoesNotContain("South", (string)chart.Invocations["createLinechart"].Last().Arguments[1]), TimeSpan.FromSeconds(30));
        Assert.Contains("\"name\":\"North\",\"y\":8.0", (string)chart.Invocations["createLinechart"].Last().Arguments[1]);
    }

    [Fact]
    public async Task AnAnalysisAddedToANewDashboardIsShownOnIt()
    {
        var analysis = await NewAnalysis(ChartTypeEnumDto.PieChart, false);
        using var ui = Ui();
        var chart = ui.JSInterop.SetupModule(Charts + "PieChart.js");
        chart.SetupVoid("createLinechart", _ => true);
        var add = ui.Render<AddDashboardComponent>(p => p.Add(x => x.ComponentId, analysis).Add(x => x.ControlId, ApiFactory.CommonControlId));

        // The button passes the dialog content to the cascading callback, which stores it in
        // _dialog.
        add.Find("button").Click();
        var dialog = ui.Render(_dialog);
        // Every matching name input gets the name, however many the dialog renders.
        foreach (var name in dialog.FindAll("input#newDashboard"))
            name.Input("Sales board");
        // The dialog is rendered again from _dialog so the button is found in the content as it is
        // now.
        ui.Render(_dialog).FindAll("button").Single(x => x.TextContent == "CreateDashboardWithAnalysisComponent").Click();
        add.WaitForAssertion(() => Assert.Contains("Success:DashboardCreatedWithComponent", _messages), TimeSpan.FromSeconds(30));

        // The test's user has just this one dashboard, so Single finds the new one.
        var dashboard = (await factory.ClientFor(_user).GetAsync("dashboardApi/Dashboard/GetUserDashboards").Read<List<Dashboard.Dto.DataRequest.DdlDto>>()).Data.Single();
        var board = ui.Render<ControlComponent>(p => p.Add(x => x.ControlId, dashboard.Id.ToString()));
        board.WaitForAssertion(() => Assert.Contains("\"name\":\"North\",\"y\":8.0", (string)chart.VerifyInvoke("createLinechart").Arguments[1]), TimeSpan.FromSeconds(30));
    }

    [Fact]
    public async Task ADashboardsLayoutChangeIsKept()
    {
        var api = factory.ClientFor(_user);
        var analysis = await NewAnalysis(ChartTypeEnumDto.PieChart, false);
        await api.PostJson("dashboardApi/Dashboard/CreateDashBoardWithComponent", new CreateDashboardWithComponentDto { DashboardNameEn = "Board", DashboardNameAr = "Board", ComponentId = analysis, ControlId = ApiFactory.CommonControlId });
        var board = (await api.GetAsync("dashboardApi/Dashboard/GetUserDashboards").Read<List<Dashboard.Dto.DataRequest.DdlDto>>()).Data.Single().Id;
        using var ui = Ui();
        // The dashboard's toggle opens its layout editor in place of the charts.
        var page = ui.Render<ControlComponent>(p => p.Add(x => x.ControlId, board.ToString()));
        // The toolbar toggle swaps the charts for the layout editor.
        page.WaitForElement("a.ToolbarIcon", TimeSpan.FromSeconds(30)).Click();

        // The cog button hands the component settings drawer to the dialog callback.
        page.WaitForElement("button.btn-primary:has(i.fa-cog)", TimeSpan.FromSeconds(30)).Click();
        page.WaitForAssertion(() => Assert.NotNull(_dialog), TimeSpan.FromSeconds(30));
        var drawer = ui.Render(_dialog);
        // The second select of the drawer is the width; 12 makes the component full width.
        drawer.FindAll("select")[1].Change("12");
        drawer.Find("form").Submit();
        // The drawer's submit changes the layout in the page; the page's own form saves it.
        page.Find(".page-body form").Submit();

        page.WaitForAssertion(() => Assert.Contains("Success:DashboardUpdated", _messages), TimeSpan.FromSeconds(30));
        var reloaded = (await api.GetAsync($"dashboardApi/Control/GetControlComponentsFilters?ID={board}").Read<Dashboard.Dto.Controls.GetControlComponentsFiltersDto>()).Data;
        // Width strings start with the large-screen column class, followed by the rest.
        Assert.StartsWith("col-lg-12 ", reloaded.ControlComponents.ComponentList.Single().ComponentWidth);
    }

    [Fact]
    public async Task ASavedFilterIsSavedAndPickedAgain()
    {
        // No request creates control filters: a control with a text filter, through the store.
        var control = new Control { Id = Guid.NewGuid(), Name = "Sales", IsActive = true, ControlType = ControlTypeEnum.Template };
        var product = new TextFilter { Id = Guid.NewGuid(), Title = "Product", TitleAr = "Product", FilterType = FilterTypeEnum.Text, ColumnName = "Product", IsActive = true };
        // A new scope gives a context of its own, disposed once the rows are saved.
        using (var scope = factory.Services.CreateScope())
        {
            var context = scope.ServiceProvider.GetRequiredService<EfDashboardDbContext>();
            context.AddRange(control, product, new ControlFilter { Id = Guid.NewGuid(), ControlId = control.Id, FilterId = product.Id, FilterOrder = 1 });
            await context.SaveChangesAsync();
        }
        using var ui = Ui();
        var page = ui.Render<ControlComponent>(p => p.Add(x => x.ControlId, control.Id.ToString()));
        page.WaitForElement("input[name=filtertxt]", TimeSpan.FromSeconds(30)).Change("Tea");
        // Clicking inside the retried assertion waits until the save button is rendered.
        page.WaitForAssertion(() => page.FindAll("button").Single(x => x.TextContent == "SaveFilter").Click(), TimeSpan.FromSeconds(30));
        var dialog = ui.Render(_dialog);
        dialog.Find("input.form-control").Change("Tea only");
        dialog.Find("form").Submit();
        page.WaitForAssertion(() => Assert.Contains("Success:FilterSaved", _messages), TimeSpan.FromSeconds(30));

        // Opened again, the saved filter is listed and picking it fills the filter in.
        var again = ui.Render<ControlComponent>(p => p.Add(x => x.ControlId, control.Id.ToString()));
        again.WaitForAssertion(() => Assert.Contains("Tea only", again.Find("select.e-dropdownlist").TextContent), TimeSpan.FromSeconds(30));
        again.WaitForElement("input[name=filtertxt]", TimeSpan.FromSeconds(30));
        // Picking the first saved filter by its option value.
        again.Find("select.e-dropdownlist").Change("0");
        again.WaitForAssertion(() => Assert.Equal("Tea", again.Find("input[name=filtertxt]").GetAttribute("value")), TimeSpan.FromSeconds(30));
    }

    [Fact]
    public async Task DrillDownValuesAndAClickedPointNarrowTheControlsCharts()
    {
        // No request creates control filters: a control with Select, Drill and Multi filters on Region and the analysis on it, through the store.
        var analysis = await NewAnalysis(ChartTypeEnumDto.PieChart, false);
        var control = new Control { Id = Guid.NewGuid(), Name = "Sales", IsActive = true, ControlType = ControlTypeEnum.Template };
        // The filter order is the enum's value, so the three filters take distinct orders; each
        // has its own condition on Region.
        ControlFilter Link(FilterTypeEnum type, string condition) => new() { Id = Guid.NewGuid(), ControlId = control.Id, FilterOrder = (int)type,
            Filter = new Filter { Id = Guid.NewGuid(), Title = type.ToString(), FilterType = type, IsActive = true }, FilterQuery = new FilterQuery { Id = Guid.NewGuid(), QueryCondition = condition } };
        var (select, drill, multi) = (Link(FilterTypeEnum.Select, "Region = '[value]'"), Link(FilterTypeEnum.Drill, "Region = '[value]'"), Link(FilterTypeEnum.Multi, "Region IN ([key])"));
        using (var scope = factory.Services.CreateScope())
        {
            var context = scope.ServiceProvider.GetRequiredService<EfDashboardDbContext>();
            context.AddRange(control, select, drill, multi);
            (await context.FindAsync<Dashboard.Domain.Models.Components.AnalysisComponent>(analysis)).ControlId = control.Id;
            await context.SaveChangesAsync();
        }
        await using var ui = Ui();
        // Rendered first so the select filters have a popover provider, as in the host.
        ui.Render<MudBlazor.MudPopoverProvider>(); // as in the host's layout: the select filters open MudBlazor popovers
        var clicked = new List<string>();
        ui.RenderTree.Add<CascadingValue<Action<double, double, string>>>(p => p.Add(x => x.Value, (_, _, category) => clicked.Add(category)));
        var chart = ui.JSInterop.SetupModule(Charts + "PieChart.js");
        chart.SetupVoid("createLinechart", _ => true);
        // The JSON of the latest draw, read again each time it is called.
        string Drawn() => (string)chart.Invocations["createLinechart"].Last().Arguments[1];

        // (a) Opened with a drill-down value, for a Select filter and then for a Drill filter.
        foreach (var (filter, region, other) in new[] { (select, "South", "North"), (drill, "North", "South") })
        {
            ui.Render<ControlComponent>(p => p.Add(x => x.ControlId, control.Id.ToString()).Add(x => x.DrillDownValues, [new(filter.FilterId, region)]))
                .WaitForAssertion(() => Assert.Contains(region, Drawn()), TimeSpan.FromSeconds(30));
            Assert.DoesNotContain(other, Drawn());
        }

        // (b) A clicked point reaches the host's menu with its category, which the host hands back to the Multi filter.
        var page = ui.Render<ControlComponent>(p => p.Add(x => x.ControlId, control.Id.ToString()));
        // With no drill-down value both regions are drawn.
        page.WaitForAssertion(() => Assert.Contains("South", Drawn()), TimeSpan.FromSeconds(30));
        await page.InvokeAsync(() => page.FindComponent<Dashboard.UiComponents.Components.Charts.PieChart>().Instance.PointClickEvent(0, "Sales", 10, 20));
        Assert.Equal(["North"], clicked);
        // Hands the clicked category to the Multi filter as the host would, narrowing the chart to
        // North's total of 8.0.
        await page.InvokeAsync(() => page.Instance.UpdateFilterProperty(new(multi.FilterId, clicked[0])));
        page.WaitForAssertion(() => Assert.DoesNotContain("South", Drawn()), TimeSpan.FromSeconds(30));
        Assert.Contains("\"name\":\"North\",\"y\":8.0", Drawn());
    }
}
