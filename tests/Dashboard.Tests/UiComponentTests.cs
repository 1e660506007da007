/*
 * Renders the dashboard library's Blazor components with bUnit over HTTP handlers that answer from
 * memory, then checks the requests they make, the markup and JS calls they produce, and what they
 * keep across re-renders. Both handler classes become the primary handler of DashboardService's
 * HttpClient, so each request the consumers send is recorded in the handler's Requests list. Ui
 * builds a fresh context around one Api with a message callback that does nothing, and FilterBar
 * adds the answers a control's filter bar needs. Two tests change the thread culture and put it
 * back in finally.
 */
using System.Globalization;
using System.Net;
using System.Text;
using Bunit;
using Dashboard.Dto.Charts;
using Dashboard.Dto.Controls;
using Dashboard.Dto.DataRequest;
using Dashboard.Dto.DynamicStream;
using Dashboard.Dto.Enums;
using Dashboard.Dto.Filters;
using Dashboard.UiComponents.APIClients;
using Dashboard.UiComponents.Components.Charts;
using Dashboard.UiComponents.Components.Controls;
using Dashboard.UiComponents.Components.Filters;
using Dashboard.UiComponents.Components.InputCopmonents;
using Dashboard.UiComponents.Components.Stream.StreamAnalysis;
using Dashboard.UiComponents.Components.Stream.StreamAnalysis.StreamBasicFilters;
using Dashboard.UiComponents.Components.Stream.StreamConfiguration;
using Dashboard.UiComponents.Consumers;
using Dashboard.UiComponents.Extenstions;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;
using Syncfusion.Blazor.QueryBuilder;

namespace Dashboard.Tests;

public class UiComponentTests
{
    /// <summary>
    /// Answers the library's GetStreams call the way the API does, and records what was asked.
    /// </summary>
    private class StreamsApi : HttpMessageHandler
    {
        /// <summary>
        /// Absolute paths in call order; the first test expects exactly one entry.
        /// </summary>
        public List<string> Requests { get; } = new();

        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            Requests.Add(request.RequestUri!.AbsolutePath);
            // The same one-stream list is returned for every path; this body has Data but no
            // Success field, unlike the bodies Api builds.
            const string body = "{\"Data\":[{\"Id\":\"5f0c1a52-0000-4000-8000-000000000001\",\"TableName\":\"SALES_TABLE\",\"StreamNameEn\":\"Sales\",\"StreamNameAr\":\"Sales\"}]}";
            return Task.FromResult(new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(body, Encoding.UTF8, "application/json") });
        }
    }

    [Fact]
    public void StreamConfigurationComponent_lists_the_streams_the_api_returns()
    {
        using var context = new BunitContext();
        // Loose mode makes JS calls with no setup return defaults instead of failing the render.
        context.JSInterop.Mode = JSRuntimeMode.Loose;
        var api = new StreamsApi();
        // Registers the library's consumers; the next line swaps the primary handler of
        // DashboardService's client, so its requests are answered by the handler.
        context.Services.AddDashboardConsumers(new Uri("http://127.0.0.1:5080/"), true, "");
        context.Services.AddHttpClient<DashboardService>().ConfigurePrimaryHttpMessageHandler(() => api);

        var page = context.Render<StreamConfigurationComponent>();

        // The list loads after the first render, so the check is retried for up to 30 seconds
        // until the table name appears.
        page.WaitForAssertion(() => Assert.Contains("SALES_TABLE", page.Markup), TimeSpan.FromSeconds(30));
        // Exactly one request, to the streams endpoint: a second load or any other call fails
        // this.
        Assert.Equal(new[] { "/dashboardApi/Stream/GetStreams" }, api.Requests);
        // The first body cell holds the English stream name, not the table name.
        Assert.Equal("Sales", page.Find("tbody td").TextContent);
        Assert.NotEmpty(page.FindAll("tbody button svg"));
    }

    [Fact]
    public async Task TrendLineChart_draws_its_rows_and_switches_mode()
    {
        using var context = new BunitContext();
        context.JSInterop.Mode = JSRuntimeMode.Loose;
        // The chart is drawn by a JS module imported from this path; the planned module records
        // its calls so createLinechart can be verified.
        var script = context.JSInterop.SetupModule("/_content/Stingray.Dashboard.Components/ChartJs/Trend.js");
        var chart = context.Render<TrendLineChart>();

        // One row, a timestamp and a value. InvokeAsync runs the call on the renderer's
        // dispatcher.
        await chart.InvokeAsync(() => chart.Instance.SetChartData(new ComponentDataDtoUI { Id = Guid.NewGuid(), ComponentQuery = [["2024-01-05T00:00:00", 5.5]] }));
        script.VerifyInvoke("createLinechart");
        // Passes as long as switching to mode 0 after the data is set throws nothing.
        await chart.InvokeAsync(() => chart.Instance.SetCurrentMode(0));
    }

    /// <summary>Answers each path with its body, at once (no wait), and records the paths and bearer tokens asked with.</summary>
    private class Api(Dictionary<string, object> answers) : HttpMessageHandler
    {
        public List<string> Requests { get; } = new();
        /// <summary>
        /// One path and one token are added per request, so the same index in both lists is the
        /// same request; a request without an Authorization header adds null.
        /// </summary>
        public List<string> Tokens { get; } = new();

        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            Requests.Add(request.RequestUri!.AbsolutePath);
            Tokens.Add(request.Headers.Authorization?.Parameter);
            // The answer is the value of the first key the path ends with; with no match the
            // default pair gives Data null. Example: in FilterBar a path ending in "/False" gets
            // the empty list.
            var body = JsonConvert.SerializeObject(new { Success = true, Data = answers.FirstOrDefault(x => request.RequestUri.AbsolutePath.EndsWith(x.Key)).Value });
            return Task.FromResult(new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(body, Encoding.UTF8, "application/json") });
        }
    }

    /// <summary>
    /// Each call makes a new context, so tests share no services or JS setups; the caller disposes
    /// it.
    /// </summary>
    private static BunitContext Ui(Api api)
    {
        var ui = new BunitContext();
        ui.JSInterop.Mode = JSRuntimeMode.Loose;
        ui.Services.AddDashboardConsumers(new Uri("http://127.0.0.1:5080/"), true, "");
        ui.Services.AddHttpClient<DashboardService>().ConfigurePrimaryHttpMessageHandler(() => api);
        // Components that report messages take this cascading callback; here every message is
        // dropped.
        ui.RenderTree.Add<CascadingValue<Func<UiMessageLevelEnumDto, string, string, Task>>>(p => p.Add(x => x.Value, (_, _, _) => Task.CompletedTask));
        return ui;
    }

    [Fact]
    public async Task ATokenStoredAfterTheFirstRequestIsSentWithTheNext()
    {
        // The key is the whole saved-filter path for the empty id and false, so both requests get
        // an empty list.
        var api = new Api(new() { ["GetSavedFilter/" + Guid.Empty + "/False"] = new List<object>() });
        using var ui = Ui(api);
        // Each getItem call with this argument gets the planned result; null means the first
        // request goes out with no token.
        var token = ui.JSInterop.Setup<string>("localStorage.getItem", "bearerToken");
        token.SetResult(null);
        var consumer = ui.Services.GetRequiredService<SavedFilterConsumer>();
        await consumer.GetSavedFilter(Guid.Empty, false);

        // The second request must carry the new value, so the test fails if the token read for the
        // first request is reused.
        token.SetResult("5f0c1a52-0000-4000-8000-000000000002");
        Assert.True((await consumer.GetSavedFilter(Guid.Empty, false)).Success);
        Assert.Equal("5f0c1a52-0000-4000-8000-000000000002", api.Tokens.Last());
    }

    /// <summary>
    /// Fixed ids shared by the filter-bar tests: Region is the control's text filter, Day a date
    /// filter for drill-down values.
    /// </summary>
    private static readonly Guid Control = Guid.Parse("5f0c1a52-0000-4000-8000-000000000003");
    private static readonly GetComponentFilterDto Region = new() { Id = Guid.Parse("5f0c1a52-0000-4000-8000-000000000004"), Type = FilterTypeEnumDto.Text, Title = "Region" };
    private static readonly GetComponentFilterDto Day = new() { Id = Guid.Parse("5f0c1a52-0000-4000-8000-000000000005"), Type = FilterTypeEnumDto.Date, Title = "Day" };

    /// <summary>The control's filter bar over an API that answers at once.</summary>
    private static (BunitContext Ui, Api Api) FilterBar()
    {
        // Both filter definitions with no values, an empty saved-filter list for paths ending in
        // "/False", and the control with Region as its only component filter.
        var api = new Api(new()
        {
            ["GetControlFiltersData"] = new[] { new GetFilterDtoUI { ID = Region.Id, Type = Region.Type, Title = "Region", Values = [] }, new GetFilterDtoUI { ID = Day.Id, Type = Day.Type, Title = "Day", Values = [] } },
            ["/False"] = new List<object>(),
            ["GetControlComponentsFilters"] = new GetControlComponentsFiltersDto { ControlComponents = new() { Id = Control, Name = "Sales", Configuration = new() }, ComponentFilters = [Region] }
        });
        return (Ui(api), api);
    }

    [Fact]
    public void EachControlsFilterBarFillsItsFiltersAndTogglesItsOwnPanel()
    {
        var (ui, _) = FilterBar();
        using (ui)
        {
            // One bar uses Control's id and one a new id; answers are chosen by path suffix, so
            // both get the same filters.
            var bars = new[] { Control, Guid.NewGuid() }.Select(id => ui.Render<ControlComponent>(p => p.Add(x => x.ControlId, id.ToString()))).ToList();
            foreach (var bar in bars)
                bar.WaitForElement("input[name=filtertxt]", TimeSpan.FromSeconds(10));

            // Each toggle link must point at its own panel and the panel ids must differ, or
            // toggling one bar would open the other's panel.
            var panels = bars.Select(x => x.Find(".controlsFilters").Id).ToList();
            Assert.Equal(panels.Select(x => "#" + x), bars.Select(x => x.Find("a[data-bs-toggle=collapse]").GetAttribute("href")));
            Assert.NotEqual(panels[0], panels[1]);
        }
    }

    [Fact]
    public void ADrillDownDateIsSentInEnglishWhateverTheCulture()
    {
        // Culture is per thread and outlives the test, so both values are saved and restored in
        // finally.
        var (culture, uiCulture) = (CultureInfo.CurrentCulture, CultureInfo.CurrentUICulture);
        // Under ar-SA the default calendar and month names are not the Gregorian English ones, so
        // culture-based formatting would not give "05-Mar-2024".
        CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = new CultureInfo("ar-SA");
        try
        {
            var (ui, _) = FilterBar();
            using (ui)
            {
                List<FilterValueDto> sent = null;
                ui.RenderTree.Add<CascadingValue<List<DrillDownControlItemFilterValue>>>(p => p.Add(x => x.Value, [new(Day.Id, "2024-03-05")]));
                // The assertion follows at once, so the filter values must reach LoadComponents
                // during the first render.
                ui.Render<MainFilterComponent>(p => p.Add(x => x.ControlId, Control.ToString()).Add(x => x.ComponentsFilters, [Day]).Add(x => x.LoadComponents, (List<FilterValueDto> x) => sent = x));
                Assert.Equal(["05-Mar-2024"], sent.Single().Values);
            }
        }
        finally { (CultureInfo.CurrentCulture, CultureInfo.CurrentUICulture) = (culture, uiCulture); }
    }

    [Fact]
    public void AControlRenderedAgainWithTheSameIdIsNotLoadedAgain()
    {
        var (ui, api) = FilterBar();
        using (ui)
        {
            var control = ui.Render<ControlComponent>(p => p.Add(x => x.ControlId, Control.ToString()));
            control.WaitForElement("input[name=filtertxt]", TimeSpan.FromSeconds(10)).Change("North");
            // Setting another parameter runs the parameter cycle again with the same ControlId.
            control.Render(p => p.Add(x => x.IsActive, true));
            Assert.Equal("North", control.Find("input[name=filtertxt]").GetAttribute("value"));
            // The typed value survives and the component filters are fetched once, so the same id
            // did not reload the control.
            Assert.Single(api.Requests, x => x.EndsWith("GetControlComponentsFilters"));
        }
    }

    [Fact]
    public void AControlsGridFollowsANewComponentList()
    {
        using var ui = Ui(new Api(new()));
        // The name goes into ComponentWidth so each rendered div can be told apart by its class.
        ComponentDataDto Table(string name) => new() { Id = Guid.NewGuid(), ComponentTypeID = ComponentTypeEnumDto.Table, ComponentWidth = "col-6 " + name };
        var grid = ui.Render<GeneralControlComponent>(p => p.Add(x => x.Charts, []).Add(x => x._isFilterLoading, false).Add(x => x.Control, new ControlWithComponentsDto { ComponentList = [Table("first")] }));

        // A new DTO with two components replaces the one-component list.
        grid.Render(p => p.Add(x => x.Control, new ControlWithComponentsDto { ComponentList = [Table("first"), Table("second")] }));

        // Both divs, in order: the grid must rebuild from the new list instead of keeping the
        // first render's.
        Assert.Equal(["col-6 first", "col-6 second"], grid.FindAll(".page-body .row .row > div").Select(x => x.ClassName));
    }

    [Fact]
    public void APopupFirstRenderedVisibleOpensOnItsElement()
    {
        using var ui = Ui(new Api(new()));
        var popup = ui.Render<PopupComponent>(p => p.Add(x => x.Visible, true));
        // Exactly one OpenModel call, whose first argument must be an element reference with an
        // id, so the element existed when it opened.
        var open = Assert.Single(ui.JSInterop.Invocations["OpenModel"]);
        Assert.False(string.IsNullOrEmpty(((ElementReference)open.Arguments[0]).Id));
    }

    [Fact]
    public void ASavedQueryConditionShowsInTheBuilderOnFirstLoad()
    {
        using var ui = Ui(new Api(new()));
        // One rule, Region equal North, joined by and, in the query builder's rule model; its JSON
        // is the saved condition the component reads.
        var rules = new RuleModel { Condition = "and", Rules = [new RuleModel { Field = "Region", Label = "Region", Type = "string", Operator = "equal", Value = "North" }] };
        var filter = ui.Render<StreamAnalysisFilter>(p => p.Add(x => x.Columns, [new TableColumnsDto { ColumnName = "Region", ColumnType = ColumnTypeEnumDto.Text }])
            .Add(x => x.BindFilterJson, JsonConvert.SerializeObject(rules)));
        filter.WaitForAssertion(() => Assert.Equal("North", filter.Find(".e-rule-value").GetAttribute("value")), TimeSpan.FromSeconds(10));
    }

    [Fact]
    public void ADatePickedUnderAnotherCalendarIsKeptAsPicked()
    {
        var (culture, uiCulture) = (CultureInfo.CurrentCulture, CultureInfo.CurrentUICulture);
        // th-TH uses the Thai Buddhist calendar by default, where years run 543 ahead, so 2024
        // would become 2567 if the input formatted or parsed with the current culture.
        CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = new CultureInfo("th-TH");
        try
        {
            using var ui = Ui(new Api(new()));
            DateTime? picked = null;
            var date = ui.Render<DateComponent>(p => p.Add(x => x.SelectedDate, new DateTime(2024, 3, 5)).Add(x => x.SelectedDateChanged, (DateTime? x) => picked = x));
            Assert.Equal("2024-03-05", date.Find("input").GetAttribute("value"));
            date.Find("input").Change("2024-12-01");
            // The picked date comes back through SelectedDateChanged as the same Gregorian date.
            Assert.Equal(new DateTime(2024, 12, 1), picked);
        }
        finally { (CultureInfo.CurrentCulture, CultureInfo.CurrentUICulture) = (culture, uiCulture); }
    }

    [Fact]
    public async Task StreamFiltersTakenAwayGiveNoValues()
    {
        using var ui = Ui(new Api(new()));
        NewTextFilterDto Text(string name) => new() { Id = Guid.NewGuid(), NameEn = name, NameAr = name, ColumnName = name, FilterType = NewFilterEnumDto.Text };
        var (region, city) = (Text("Region"), Text("City"));
        var filters = ui.Render<StreamBasicFiltersMain>(p => p.Add(x => x.StreamFilters, new GetNewFiltersDetailsDto { TextFilters = [region, city], DateFilters = [], MultiSelectFilters = [] }));
        // Every text input gets a value, so both filters hold North before one is removed.
        foreach (var input in filters.FindAll("input"))
            input.Change("North");

        // City is dropped while Region stays the same instance.
        filters.Render(p => p.Add(x => x.StreamFilters, new GetNewFiltersDetailsDto { TextFilters = [region], DateFilters = [], MultiSelectFilters = [] }));

        var values = await filters.InvokeAsync(() => filters.Instance.GetStreamFilterValues());
        // Only Region's id: a removed filter leaves no value behind.
        Assert.Equal([region.Id], values.Select(x => x.Id));
    }
}
