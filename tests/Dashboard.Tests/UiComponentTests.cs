using System.Net;
using System.Text;
using Bunit;
using Dashboard.Dto.Charts;
using Dashboard.UiComponents.APIClients;
using Dashboard.UiComponents.Components.Charts;
using Dashboard.UiComponents.Components.Stream.StreamConfiguration;
using Dashboard.UiComponents.Extenstions;
using Microsoft.Extensions.DependencyInjection;

namespace Dashboard.Tests;

public class UiComponentTests
{
    /// <summary>
    /// Answers the library's GetStreams call the way the API does, and records what was asked.
    /// </summary>
    private class StreamsApi : HttpMessageHandler
    {
        public List<string> Requests { get; } = new();

        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            Requests.Add(request.RequestUri!.AbsolutePath);
            const string body = "{\"Data\":[{\"Id\":\"5f0c1a52-0000-4000-8000-000000000001\",\"TableName\":\"SALES_TABLE\",\"StreamNameEn\":\"Sales\",\"StreamNameAr\":\"Sales\"}]}";
            return Task.FromResult(new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(body, Encoding.UTF8, "application/json") });
        }
    }

    [Fact]
    public void StreamConfigurationComponent_lists_the_streams_the_api_returns()
    {
        using var context = new BunitContext();
        context.JSInterop.Mode = JSRuntimeMode.Loose;
        var api = new StreamsApi();
        context.Services.AddDashboardConsumers(new Uri("http://127.0.0.1:5080/"), true, "");
        context.Services.AddHttpClient<DashboardService>().ConfigurePrimaryHttpMessageHandler(() => api);

        var page = context.Render<StreamConfigurationComponent>();

        page.WaitForAssertion(() => Assert.Contains("SALES_TABLE", page.Markup), TimeSpan.FromSeconds(30));
        Assert.Equal(new[] { "/dashboardApi/Stream/GetStreams" }, api.Requests);
        Assert.Equal("Sales", page.Find("tbody td").TextContent);
        Assert.NotEmpty(page.FindAll("tbody button svg"));
    }

    [Fact]
    public async Task TrendLineChart_draws_its_rows_and_switches_mode()
    {
        using var context = new BunitContext();
        context.JSInterop.Mode = JSRuntimeMode.Loose;
        var script = context.JSInterop.SetupModule("/_content/Stingray.Dashboard.Components/ChartJs/Trend.js");
        var chart = context.Render<TrendLineChart>();

        await chart.InvokeAsync(() => chart.Instance.SetChartData(new ComponentDataDtoUI { Id = Guid.NewGuid(), ComponentQuery = [["2024-01-05T00:00:00", 5.5]] }));
        script.VerifyInvoke("createLinechart");
        await chart.InvokeAsync(() => chart.Instance.SetCurrentMode(0));
    }
}
