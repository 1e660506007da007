/*
 * Exercises dashboards and controls over HTTP. It covers per-user dashboards built from analysis
 * components, their layout updates, and the filters and switch modes a control hands its
 * components. NewStream makes a three-row table. NewControlWithFilters writes a control with two
 * filters straight into the store. Load reads a control or a dashboard through
 * GetControlComponentsFilters, for both the dashboard and the control tests.
 */
using System.Net;
using Dashboard.Domain.Models;
using Dashboard.Domain.Models.Controls;
using Dashboard.Domain.Models.Enums;
using Dashboard.Domain.Models.Filters;
using Dashboard.Dto.AnalysisComponent;
using Dashboard.Dto.ApiResponse;
using Dashboard.Dto.Controls;
using Dashboard.Dto.Dashboard;
using Dashboard.Dto.DataRequest;
using Dashboard.Dto.Enums;
using Dashboard.Dto.Filters;
using Dashboard.Infrastructure;
using Microsoft.Data.SqlClient;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;

namespace Dashboard.Tests;

public class DashboardApiTests(ApiFactory factory) : IClassFixture<ApiFactory>
{
    private const string Api = "dashboardApi/";
    private readonly HttpClient _client = factory.ClientFor(Guid.NewGuid());

    /// <summary>A table with rows in the stand-in and a stream over it in the store.</summary>
    private async Task<(Guid Id, string Table)> NewStream()
    {
        // North appears twice, so filter values drawn from Region must come back deduplicated as
        // North and South.
        var stream = await factory.NewStream("CREATE TABLE {0} (Region nvarchar(20), Product nvarchar(20)); INSERT INTO {0} VALUES ('North', 'Tea'), ('South', 'Coffee'), ('North', 'Coffee')");
        return (stream.Id, stream.TableName);
    }

    /// <summary>No request creates control filters: a control with switch options, a Region filter and a Product filter with its own query.</summary>
    private async Task<(Guid Control, List<Guid> Filters)> NewControlWithFilters()
    {
        var (stream, table) = await NewStream();
        using var scope = factory.Services.CreateScope();
        var context = scope.ServiceProvider.GetRequiredService<EfDashboardDbContext>();
        // Source and target columns are all the named column, so the key and value of each option
        // are the same text.
        MultiSelectFilter Filter(string column) => new() { Id = Guid.NewGuid(), Title = column, TitleAr = column, FilterType = FilterTypeEnum.NewMulti, DynamicStreamId = stream,
            SourceColumnId = column, SourceColumnValue = column, TargetColumnId = column, TargetColumnValue = column, IsActive = true };
        var (region, product) = (Filter("Region"), Filter("Product"));
        // The control's switch is of the Measures type with two options, which the loaded control
        // reports as its Modes.
        var control = new Control { Id = Guid.NewGuid(), Name = "Sales", IsActive = true, ControlType = ControlTypeEnum.Template,
            Configuration = new() { IsEnabled = true, Type = ControlSwitchTypeEnum.Measures, Options = [new() { Value = 1, Key = "Sum" }, new() { Value = 2, Key = "Count" }] } };
        // Product is selected twice so each row is a key and value pair, and ORDER BY 1 puts
        // Coffee before Tea. The query takes its connection from the stored SQL Server data
        // source.
        var query = new FilterQuery { Id = Guid.NewGuid(), Query = $"SELECT DISTINCT Product, Product FROM {table} ORDER BY 1", IsQueryDependent = true,
            DataSourceEnum = DataSourceEnum.SqlServer, DataSource = await context.DataSources.FindAsync(ApiFactory.SqlServerDataSourceId) };
        context.AddRange(region, product, control, query);
        // Region comes first and is mandatory. Product comes second and draws its values from the
        // query instead of from the stream.
        context.ControlFilters.AddRange(new ControlFilter { Id = Guid.NewGuid(), ControlId = control.Id, FilterId = region.Id, FilterOrder = 1, IsMandatory = true },
            new ControlFilter { Id = Guid.NewGuid(), ControlId = control.Id, FilterId = product.Id, FilterQueryId = query.Id, FilterOrder = 2 });
        await context.SaveChangesAsync();
        return (control.Id, [region.Id, product.Id]);
    }

    /// <summary>
    /// The analysis is only created, never updated, so it has no axes; these tests need just its
    /// id.
    /// </summary>
    private async Task<Guid> NewAnalysis(Guid stream) => (await _client.PostJson(Api + "AnalysisComponent/CreateAnalysisComponent",
        new CreateAnalysisComponentDto { NameEn = "Sales", NameAr = "Sales", DynamicStreamId = stream, ChartType = ChartTypeEnumDto.PieChart }).Read<AnalysisComponentDto>()).Data.Id;

    /// <summary>
    /// Takes a dashboard id as well as a control id, as the dashboard test shows.
    /// </summary>
    private Task<CommonApiResponse<GetControlComponentsFiltersDto>> Load(HttpClient client, Guid id) =>
        client.GetAsync($"{Api}Control/GetControlComponentsFilters?Id={id}").Read<GetControlComponentsFiltersDto>();

    [Fact]
    public async Task UsersBuildTheirOwnDashboardsAndOnlyTheOwnerChangesTheirLayout()
    {
        var other = factory.ClientFor(Guid.NewGuid());
        var stream = (await NewStream()).Id;
        var (first, second) = (await NewAnalysis(stream), await NewAnalysis(stream));
        // The switch configuration here is a JSON array of both component ids, which comes back as
        // the first component's SwitchComponents.
        var created = await _client.PostJson(Api + "Dashboard/CreateDashBoardWithComponent", new CreateDashboardWithComponentDto { DashboardNameEn = "Mine",
            DashboardNameAr = "Mine ar", ComponentId = first, ControlId = ApiFactory.CommonControlId, SwitchConfiguration = JsonConvert.SerializeObject(new[] { first, second }) }).Read<BooleanDto>();
        Assert.True(created.Data.IsSuccess);
        var dashboard = Assert.Single((await _client.GetAsync(Api + "Dashboard/GetUserDashboards").Read<List<DdlDto>>()).Data).Id;
        // Another user sees none of this user's dashboards.
        Assert.Empty((await other.GetAsync(Api + "Dashboard/GetUserDashboards").Read<List<DdlDto>>()).Data);
        // Here the switch configuration is a serialized switch object, which comes back as the
        // second component's Switch.
        var added = await _client.PostJson(Api + "Dashboard/AddDashboardComponent", new AddDashboardComponentDto { DashboardId = dashboard, ComponentId = second,
            ControlId = ApiFactory.CommonControlId, SwitchConfiguration = JsonConvert.SerializeObject(new ControlConfigurationSwitchDto { Type = ControlSwitchTypeEnumDto.Measures }) }).Read<BooleanDto>();
        Assert.True(added.Data.IsSuccess);

        var loaded = (await Load(_client, dashboard)).Data;
        Assert.Equal("Mine ar", loaded.ControlComponents.NameAr);
        Assert.Empty(loaded.ComponentFilters);
        Assert.Equal([first, second], loaded.ControlComponents.ComponentList.Select(x => x.Id));
        Assert.Equal([first.ToString(), second.ToString()], loaded.ControlComponents.ComponentList[0].SwitchComponents);
        Assert.Equal(ControlSwitchTypeEnumDto.Measures, loaded.ControlComponents.ComponentList[1].Switch.Type);

        // second moves to the front at width 12, and first takes width 4 with a margin of 2 before
        // it.
        var layout = new UpdateDashboardDto { Id = dashboard, NameEn = "Mine", NameAr = "Mine ar",
            ComponentConfiguration = [new() { Id = second, Order = 0, Width = 12 }, new() { Id = first, Order = 1, Width = 4, MarginBefore = 2 }] };
        Assert.True((await _client.PostJson(Api + "Dashboard/UpdateDashboard", layout).Read<BooleanDto>()).Data.IsSuccess);
        // The width string is built from Width and MarginBefore; for example, Width 4 and
        // MarginBefore 2 give col-lg-4 col-md-12 margin-before-2 margin-after-0.
        Assert.Equal([(second, "col-lg-12 col-md-12 margin-before-0 margin-after-0"), (first, "col-lg-4 col-md-12 margin-before-2 margin-after-0")],
            (await Load(_client, dashboard)).Data.ControlComponents.ComponentList.Select(x => (x.Id, x.ComponentWidth)));

        // An Order of -1 on first; the owner's later update shows that this takes first off the
        // dashboard.
        layout.ComponentConfiguration[1].Order = -1;
        var refused = await other.PostJson(Api + "Dashboard/UpdateDashboard", layout);
        // The other user's update is refused with 400, and both components stay in place.
        Assert.Equal(HttpStatusCode.BadRequest, refused.StatusCode);
        Assert.False(string.IsNullOrEmpty((await Task.FromResult(refused).Read<ApiErrorDto>()).ErrorMessage));
        Assert.Equal(2, (await Load(_client, dashboard)).Data.ControlComponents.ComponentList.Count);
        await _client.PostJson(Api + "Dashboard/UpdateDashboard", layout);
        Assert.Equal([second], (await Load(_client, dashboard)).Data.ControlComponents.ComponentList.Select(x => x.Id));
    }

    [Fact]
    public async Task AControlGivesItsComponentsItsFiltersAndItsSwitchModeByName()
    {
        var analysis = await NewAnalysis((await NewStream()).Id);
        // A newly created analysis shows up on the common control, and every component there
        // carries a width string.
        var common = (await Load(_client, ApiFactory.CommonControlId)).Data.ControlComponents;
        Assert.NotNull(common.Configuration);
        Assert.Contains(analysis, common.ComponentList.Select(x => x.Id));
        Assert.All(common.ComponentList, x => Assert.NotNull(x.ComponentWidth));

        var (control, filters) = await NewControlWithFilters();
        var loaded = (await Load(_client, control)).Data;
        Assert.Equal(ControlSwitchTypeEnumDto.Measures, loaded.ControlComponents.Modes.Type);
        Assert.Equal(filters, loaded.ComponentFilters.Select(x => x.Id));
        // IsManditory follows the IsMandatory flags set on the two control filters.
        Assert.Equal([true, false], loaded.ComponentFilters.Select(x => x.IsManditory));
    }

    [Fact]
    public async Task FilterValuesAreKeyValueRowsFromTheFilterOrFromItsQuery()
    {
        var (control, filters) = await NewControlWithFilters();
        // The Region filter has no query, so its values come from the stream's table as distinct
        // key and value pairs.
        var region = await _client.GetAsync($"{Api}Control/GetFilter?ControlID={control}&FilterID={filters[0]}&OracleControlID=").Read<GetFilterDtoUI>();
        Assert.Equal([["North", "North"], ["South", "South"]], region.Data.Values.Select(x => x.Select(v => v.ToString())));

        // Posting the filter ids answers with one entry per id, in the same order; Product's
        // values come from its query.
        var all = await _client.PostJson($"{Api}Control/GetControlFiltersData?ControlID={control}", filters).Read<List<GetFilterDtoUI>>();
        Assert.Equal(filters, all.Data.Select(x => x.ID));
        Assert.Equal([["Coffee", "Coffee"], ["Tea", "Tea"]], all.Data[1].Values.Select(x => x.Select(v => v.ToString())));
    }
}
