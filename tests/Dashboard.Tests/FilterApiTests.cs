/*
 * Covers stream filters over HTTP, the where clause they give chart queries, control filters on
 * the common control, and the default of a date filter. FilterApiTests creates one text, one date
 * and one multi-select filter per stream through the Filter endpoints. It lists, updates and
 * deletes them, and turns filter values into a where through the host's IFilterResolver.
 * ControlFilterApiTests saves its control filters through the store and reads chart rows with each
 * kind of value. DateFilterDefaultTests calls the date filter's GetData directly, with no host.
 */
using Dashboard.Domain.Interfaces.Resolvers;
using Dashboard.Domain.Models;
using Dashboard.Domain.Models.Components;
using Dashboard.Domain.Models.Controls;
using Dashboard.Domain.Models.Enums;
using Dashboard.Domain.Models.Filters;
using Dashboard.Dto.AnalysisComponent;
using Dashboard.Dto.ApiResponse;
using Dashboard.Dto.Charts;
using Dashboard.Dto.Enums;
using Dashboard.Dto.Filters;
using Dashboard.Infrastructure;
using Microsoft.Data.SqlClient;
using Microsoft.Extensions.DependencyInjection;

namespace Dashboard.Tests;

public class FilterApiTests(ApiFactory factory) : IClassFixture<ApiFactory>
{
    private const string Api = "dashboardApi/Filter/";
    private readonly HttpClient _client = factory.ClientFor(Guid.NewGuid());

    /// <summary>A table with rows in the stand-in and a stream over it in the store.</summary>
    private async Task<Guid> NewStream() => (await factory.NewStream("CREATE TABLE {0} (RegionCode int, Region nvarchar(50), Product nvarchar(50), SaleDate datetime); " +
        "INSERT INTO {0} VALUES (10, 'North', 'Tea', '2024-01-05'), (20, 'South', 'Coffee', '2024-02-10'), (10, 'North', 'Juice', '2024-03-15')")).Id;

    /// <summary>
    /// Kept in the order text, date, multi-select, since tests index ids and filters by position.
    /// </summary>
    private static NewFilterBaseDto[] OneOfEachKind(Guid stream) =>
    [
        new NewTextFilterDto { FilterType = NewFilterEnumDto.Text, DynamicStreamId = stream, NameEn = "Product", NameAr = "p", ColumnName = "Product", ColumnType = ColumnTypeEnumDto.Text, IsActive = true },
        new NewDateFilterDto { FilterType = NewFilterEnumDto.Date, DynamicStreamId = stream, NameEn = "From", NameAr = "f", ColumnName = "SaleDate",
            DateFilterCondition = DateFilterConditionEnumDto.GreaterThanEqual, DateFilterType = DateFilterTypeEnumDto.None },
        new NewMultiSelectFilterDto { FilterType = NewFilterEnumDto.MultiSelect, DynamicStreamId = stream, NameEn = "Region", NameAr = "r", SourceColumnId = "RegionCode",
            SourceColumnValue = "Region", TargetColumnId = "RegionCode", TargetColumnValue = "Region", IdTargetColumnType = ColumnTypeEnumDto.Number, ValueTargetColumnType = ColumnTypeEnumDto.Text }
    ];

    /// <summary>
    /// Requests go one at a time, so the returned ids follow the order of the filters.
    /// </summary>
    private async Task<List<Guid>> Create(IEnumerable<NewFilterBaseDto> filters)
    {
        var ids = new List<Guid>();
        foreach (var filter in filters)
            ids.Add((await _client.PostJson(Api + "CreateFilter", filter).Read<GuidDto>()).Data.Guid);
        return ids;
    }

    /// <summary>
    /// The data flag decides whether multi-select filters come with their values read from the
    /// table; with false, Values is null.
    /// </summary>
    private Task<CommonApiResponse<GetNewFiltersDetailsDto>> List(Guid stream, bool data) =>
        _client.GetAsync($"{Api}GetFiltersByDynamicStreamId/{stream}/{data}").Read<GetNewFiltersDetailsDto>();

    [Fact]
    public async Task FiltersOfEachKindAreCreatedAndListedWithTheMultiSelectValuesFromTheTable()
    {
        var stream = await NewStream();
        var ids = await Create(OneOfEachKind(stream));

        var plain = (await List(stream, false)).Data;
        Assert.Equal(ids, [plain.TextFilters.Single().Id, plain.DateFilters.Single().Id, plain.MultiSelectFilters.Single().Id]);
        Assert.Equal(DateFilterTypeEnumDto.None, plain.DateFilters[0].DateFilterType);
        Assert.Equal(NewFilterEnumDto.MultiSelect, plain.MultiSelectFilters[0].FilterType);
        Assert.Null(plain.MultiSelectFilters[0].Values);

        var values = (await List(stream, true)).Data.MultiSelectFilters[0].Values;
        Assert.Equal(["10:North", "20:South"], values.Select(x => $"{x.Id}:{x.Value}"));
    }

    [Fact]
    public async Task FiltersAreUpdatedInTitleAndColumn()
    {
        var stream = await NewStream();
        var filters = OneOfEachKind(stream);
        var ids = await Create(filters);
        for (var i = 0; i < 3; i++)
        {
            // Each filter gets its created id so UpdateFilter targets it, and its English name
            // gains a suffix.
            filters[i].Id = ids[i];
            filters[i].NameEn += " new";
        }
        ((NewTextFilterDto)filters[0]).ColumnName = "Region";
        ((NewDateFilterDto)filters[1]).ColumnName = "ShipDate";
        var multi = (NewMultiSelectFilterDto)filters[2];
        (multi.SourceColumnId, multi.SourceColumnValue, multi.IdTargetColumnType) = ("Product", "Product", ColumnTypeEnumDto.Text);
        foreach (var filter in filters)
            Assert.True((await _client.PostJson(Api + "UpdateFilter", filter).Read<BooleanDto>()).Data.IsSuccess);

        var list = (await List(stream, true)).Data;
        Assert.Equal(["Product new", "From new", "Region new"], [list.TextFilters[0].NameEn, list.DateFilters[0].NameEn, list.MultiSelectFilters[0].NameEn]);
        Assert.Equal(["Region", "ShipDate", "Product"], [list.TextFilters[0].ColumnName, list.DateFilters[0].ColumnName, list.MultiSelectFilters[0].SourceColumnId]);
        // After the update the multi-select values come from Product, in the order Coffee, Juice,
        // Tea.
        Assert.Equal(["Coffee", "Juice", "Tea"], list.MultiSelectFilters[0].Values.Select(x => x.Value));
    }

    [Fact]
    public async Task ADeletedFilterLeavesTheStreamsList()
    {
        var stream = await NewStream();
        var ids = await Create(OneOfEachKind(stream));

        // The date filter's id alone is the JSON body.
        Assert.True((await _client.PostJson(Api + "DeleteFilter", ids[1]).Read<BooleanDto>()).Data.IsSuccess);
        var list = (await List(stream, false)).Data;
        Assert.Empty(list.DateFilters);
        Assert.Single(list.TextFilters);
        Assert.Single(list.MultiSelectFilters);
    }

    [Fact]
    public async Task AnUnknownFilterTypeIsAnsweredWithTheControllersErrorMessage()
    {
        // An anonymous object with FilterType 99, which matches no filter kind, is posted. Create
        // and update both answer with the same message.
        var created = await _client.PostJson(Api + "CreateFilter", new { FilterType = 99, NameEn = "x", NameAr = "x" }).Read<ApiErrorDto>();
        var updated = await _client.PostJson(Api + "UpdateFilter", new { FilterType = 99 }).Read<ApiErrorDto>();
        Assert.False(created.Success);
        Assert.Equal("Please choose a valid filter type", created.ErrorMessage);
        Assert.Equal(created.ErrorMessage, updated.ErrorMessage);
    }

    /// <summary>The where with each value it binds in &lt;&gt; in place of the parameter's name.</summary>
    private async Task<string> Where(List<FilterValueDto> values)
    {
        // The resolver is taken from a scope of the host. A new component on the common control is
        // enough for it to resolve stream filter values for SQL Server.
        using var scope = factory.Services.CreateScope();
        var component = new AnalysisComponent { Id = Guid.NewGuid(), ControlId = ApiFactory.CommonControlId };
        // Only the where text and the parameters are used from the returned tuple.
        var (where, _, _, parameters) = await scope.ServiceProvider.GetRequiredService<IFilterResolver>().Resolve(component, values, DataSourceEnum.SqlServer);
        // Each @name is swapped for its value in <>. Going through the parameters in reverse
        // replaces a later name before an earlier one, which matters when an earlier name is the
        // start of a later one.
        return parameters.AsEnumerable().Reverse().Aggregate(where, (text, parameter) => text.Replace("@" + parameter.Key, $"<{parameter.Value}>"));
    }

    [Fact]
    public async Task StreamFilterValuesGiveTheWhereOfTheChartQuery()
    {
        var ids = await Create(OneOfEachKind(await NewStream()));

        var where = await Where(
        [
            new FilterValueDto { Id = ids[0], Type = FilterTypeEnumDto.NewText, Values = ["O'Tea"] },
            new FilterValueDto { Id = ids[1], Type = FilterTypeEnumDto.NewDate, Values = ["05-Mar-2024"] },
            new FilterValueDto { Id = ids[2], Type = FilterTypeEnumDto.NewMulti, SelectKeyValue = [new("North", "10"), new("South", "20")] }
        ]);

        // Clauses are compared after sorting, because their order in the where is not checked. The
        // multi-select ORs its id list with its value list, and the text value is wrapped in % for
        // LIKE. The date value sits inside the CAST text instead of in a parameter.
        Assert.Equal(["(RegionCode IN (<10>,<20>) Or Region IN (<North>,<South>))", "CAST(SaleDate as date) >= CAST('05-Mar-2024' as date)", "Product LIKE <%O'Tea%>"],
            where.Split(" AND ").Select(x => x.Trim()).Order(StringComparer.Ordinal));
    }

    [Fact]
    public async Task CommaSeparatedNumberValuesAreOredAndNoValuesGiveNoCondition()
    {
        var stream = await NewStream();
        var ids = await Create([new NewTextFilterDto { FilterType = NewFilterEnumDto.Text, DynamicStreamId = stream, NameEn = "Code", NameAr = "c", ColumnName = "RegionCode", ColumnType = ColumnTypeEnumDto.Number }]);

        // A Number text filter splits 10, 20 at the comma, trims each part and ORs one equality
        // per number.
        Assert.Equal("(RegionCode = <10> OR RegionCode = <20>)", await Where([new FilterValueDto { Id = ids[0], Type = FilterTypeEnumDto.NewText, Values = ["10, 20"] }]));
        // With null values the where is the always-true 1=1, spaces included.
        Assert.Equal(" 1=1 ", await Where(null));
    }
}

/// <summary>Its own store, since control filters on the common control change every chart's filters.</summary>
public class ControlFilterApiTests(ApiFactory factory) : IClassFixture<ApiFactory>
{
    [Fact]
    public async Task ControlFilterValuesNarrowTheChartAndEmptyOnesDoNot()
    {
        // No request creates control filters: Select, Drill, Text and Multi filters on the common control, through the store.
        ColumnField Column(string name, FilterColumnTypeEnum type) => new() { Id = Guid.NewGuid(), ColumnName = name, DisplayNameEn = name, DisplayNameAr = name, Identifier = name, ColumnType = type };
        // Each link holds a new Filter and a new FilterQuery. FilterOrder is the filter type's
        // number, so the four links differ. The condition holds a [value] placeholder, or [key]
        // for the Multi filter.
        ControlFilter Link(FilterTypeEnum type, string condition = "Region = '[value]'") => new() { Id = Guid.NewGuid(), ControlId = ApiFactory.CommonControlId, FilterOrder = (int)type,
            Filter = new Filter { Id = Guid.NewGuid(), Title = type.ToString(), FilterType = type, IsActive = true }, FilterQuery = new FilterQuery { Id = Guid.NewGuid(), QueryCondition = condition } };
        var (qty, region, select, drill) = (Column("Qty", FilterColumnTypeEnum.Number), Column("Region", FilterColumnTypeEnum.Text), Link(FilterTypeEnum.Select), Link(FilterTypeEnum.Drill));
        var (text, multi) = (Link(FilterTypeEnum.Text), Link(FilterTypeEnum.Multi, "Region IN ([key])"));
        var client = factory.ClientFor(Guid.NewGuid());
        // The doubled quote in the SQL literal stores Cote d'Ivoire; the four links are passed as
        // extra rows and saved with the stream.
        var stream = await factory.NewStream("CREATE TABLE {0} (Region nvarchar(20), Qty int); INSERT INTO {0} VALUES ('North',5),('South',7),('North',1),('Cote d''Ivoire',2)",
            new DynamicStream { Measures = [qty], Dimensions = [region] }, select, drill, text, multi);
        var id = (await client.PostJson("dashboardApi/AnalysisComponent/CreateAnalysisComponent", new CreateAnalysisComponentDto { DynamicStreamId = stream.Id, NameEn = "en", NameAr = "ar", ChartType = ChartTypeEnumDto.PieChart }).Read<AnalysisComponentDto>()).Data.Id;
        await client.PostJson("dashboardApi/AnalysisComponent/UpdateAnalysisComponent", new AnalysisComponentDetailsDto { Id = id, NameEn = "en", NameAr = "ar", ChartType = ChartTypeEnumDto.PieChart,
            DynamicStreamId = stream.Id, YAxisId = qty.Id, FirstXAxisId = region.Id, MeasureCalculation = MeasureCalculationEnumDto.Sum });
        async Task<string> Rows(FilterValueDto value)
        {
            // Each call sends its single value as a one-element array.
            var data = await client.PostJson($"dashboardApi/Component/GetChartData?componentId={id}&OracleControlID=0&UnitValue=&ControlID={ApiFactory.CommonControlId}", new[] { value }).Read<ComponentDataDtoUI>();
            Assert.True(data.Success, data.ErrorMessage);
            return string.Join(",", data.Data.ComponentQuery.Select(row => string.Join("|", row)));
        }

        // As MainFilterComponent sends them: a Drill filter with no values on the first load, a picked Select option as (text, id) on Search.
        var all = "NewPie|Cote d'Ivoire|2,NewPie|North|6,NewPie|South|7";
        Assert.Equal(all, await Rows(new FilterValueDto { Id = drill.FilterId, Type = FilterTypeEnumDto.Drill, Values = [], SelectKeyValue = [] }));
        Assert.Equal(all, await Rows(new FilterValueDto { Id = select.FilterId, Type = FilterTypeEnumDto.Select, Values = [], SelectKeyValue = [] }));
        // The picked option's first item is the text that selects the North rows.
        Assert.Equal("NewPie|North|6", await Rows(new FilterValueDto { Id = select.FilterId, Type = FilterTypeEnumDto.Select, Values = [], SelectKeyValue = [new("North", "1")] }));
        // Values are bound, not spliced into the SQL, so a name with a quote is found.
        Assert.Equal("NewPie|Cote d'Ivoire|2", await Rows(new FilterValueDto { Id = select.FilterId, Type = FilterTypeEnumDto.Select, Values = [], SelectKeyValue = [new("Cote d'Ivoire", "4")] }));
        // A Text filter takes its value from Values instead of SelectKeyValue.
        Assert.Equal("NewPie|Cote d'Ivoire|2", await Rows(new FilterValueDto { Id = text.FilterId, Type = FilterTypeEnumDto.Text, Values = ["Cote d'Ivoire"] }));
        // The Multi filter's keys fill its IN list, keeping two of the three regions.
        Assert.Equal("NewPie|Cote d'Ivoire|2,NewPie|South|7", await Rows(new FilterValueDto { Id = multi.FilterId, Type = FilterTypeEnumDto.Multi,
            SelectKeyValue = [new("Cote d'Ivoire", "Cote d'Ivoire"), new("South", "South")] }));
    }
}

/// <summary>
/// Calls DateFilter.GetData directly with null arguments, so no host is needed.
/// </summary>
public class DateFilterDefaultTests
{
    [Fact]
    public async Task ADateFilterWithoutTypeOrDaysHasNoDefaultAndDaysCountBackFromToday()
    {
        Assert.Null(await new Dashboard.Domain.Models.Filters.DateFilter { DateType = DateTypeEnum.None }.GetData(null, null));
        // With DefaultSubtractDays 3, the first cell of the first row is today's date three days
        // back, in dd-MMM-yyyy form.
        var days = (List<string[]>)await new Dashboard.Domain.Models.Filters.DateFilter { DateType = DateTypeEnum.None, DefaultSubtractDays = 3 }.GetData(null, null);
        Assert.Equal(DateTime.Now.AddDays(-3).ToString("dd-MMM-yyyy"), days[0][0]);
    }
}
