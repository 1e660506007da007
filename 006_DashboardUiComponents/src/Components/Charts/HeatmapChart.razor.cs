/*
 * Renders a single-series heatmap chart. It turns the rows of ComponentDataDto.ComponentQuery into
 * code/value points and hands them, as JSON, to a JavaScript module loaded by dynamic import. Each
 * row is an object array read by position: column 1 holds a point's code, column 2 a mode marker,
 * and column CurrentMode + 3 the measure. SetChartData must run first to store the data, and
 * SetCurrentMode may follow to pick another measure column. Both rebuild ChartData through
 * PrepareData, then call the module's createLinechart. PointClickEvent can be invoked from script
 * once a DotNetObjectReference to the component has been registered.
 */
using Blazored.LocalStorage;
using Dashboard.Dto.Charts;
using Dashboard.Dto.Controls;
using Dashboard.Dto.Filters;
using Dashboard.Dto.Localization;
using Dashboard.UiComponents.Components.BaseComponents;
using Dashboard.UiComponents.Extenstions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.QueryBuilder;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using static Dashboard.Dto.Charts.LineSeries;

namespace Dashboard.UiComponents.Components.Charts;

public class HeatmapChart : ChartBase
{
    [Inject] private IJSRuntime _js { get; set; }
    [Inject] private IStringLocalizer<DashboardResource> Loc { get; set; }


    /// <summary>
    /// Recreated and registered with the page script on every SetChartData and SetCurrentMode call,
    /// keyed by UniqueId.
    /// </summary>
    private DotNetObjectReference<HeatmapChart> dotNetHelper;
    private IJSObjectReference module;
    private  List<FilterValueDto> filterList;
    private bool validSeriesCount { get; set; } = true;
    public bool IsIndexed { get; set; } = true;
    public ComponentDataDtoUI ComponentDataDto { get; set; }
    public int ChartType { get; set; }
    /// <summary>
    /// Offset into each row's measure columns: 0 selects column 3 and 1 selects column 4. It stays
    /// 0 until SetCurrentMode runs, and a negative value leaves ChartData with no series.
    /// </summary>
    private int CurrentMode { get; set; }
    [Parameter]
    public ControlWithComponentsDto Control { get; set; }
    [Parameter]
    public List<string> Color { get; set; }

    /// <summary>
    /// Draws either the chart container or a localized message, chosen by validSeriesCount. The
    /// container id joins UniqueId and PreviewUniqeId, the same two values passed to
    /// createLinechart.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (validSeriesCount)
        {
            builder.OpenElement(0, "figure");
            builder.AddAttribute(1, "class", "highcharts-figure");
            builder.AddAttribute(2, "style", "height: 100%");
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "h-100");
            builder.AddAttribute(5, "id", $"container-{UniqueId}{PreviewUniqeId}");
            builder.CloseElement();
            builder.CloseElement();
        }
        else
        {
            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "style", "display: flex; align-items: center; height: 100%; align-self: center;");
            builder.OpenElement(8, "span");
            builder.AddContent(9, Loc["The data returned is too large to display."].Value);
            builder.CloseElement();
            builder.CloseElement();
        }
    }

    #region Control Methods
    /// <summary>
    /// Callable from script as PointClickEvent. It turns a clicked point into a column name and
    /// passes it, with the click position, to ShowContextMenu; nothing happens when no menu handler
    /// is set.
    /// </summary>
    [JSInvokable("PointClickEvent")] public async Task PointClickEvent(int index, string seriesName, string categoryName, double x, double y)
    {
        if (ShowContextMenu != null)
        {
            var ColumnName = "";
            // All() is also true when no row has a column 2 value. In that case index is used as a
            // position in the rows drawn, and an out-of-range index throws.
            if (((List<object[]>)ComponentDataDto.ComponentQuery).Where(e => e[2] != null).All(g => g[2].ToString() == "OneAxisMode"))
            {
                // This is the same filter that builds series.data in PrepareData, so index counts
                // the same rows and column 1 of that row is the clicked point's code.
                ColumnName = ((List<object[]>)ComponentDataDto.ComponentQuery).Where(x => x[1] != null && x[CurrentMode + 3] != null).ToList()[index][1].ToString();
            }
            else
            {
                ColumnName = categoryName;
            }
            ShowContextMenu(x, y, ColumnName);
        }

    }
    [JSInvokable("ViewChartTable")]
    public async Task ViewChartTable(string ComponentTableId)
    {
    }

    #endregion
    /// <summary>
    /// Rebuilds ChartData from scratch on each call. A measure that is not a number, or that falls
    /// outside the int range after truncation, throws; the exception is logged and ChartData keeps
    /// its empty series list.
    /// </summary>
    private async Task PrepareData()
    {
        ChartData = new HeatmapChartData()
        {
            ChartSeries = new List<HeatmapChartSeries>()
        };

        if (CurrentMode >= 0)
        {
            try
            {
                var validData = ((List<object[]>)ComponentDataDto.ComponentQuery).Where(x => x[1] != null && x[2] != null && x[2].ToString() != "");
                var multipleSeries = validData.GroupBy(c => c[1].ToString());
                validSeriesCount = true;
                // Each measure is read as invariant-culture text, parsed as decimal and cast to
                // int, which drops the fraction toward zero: "42.9" gives 42 and "-3.9" gives -3.
                HeatmapChartSeries series = new HeatmapChartSeries();
               series.Name = "Countries";
               // Reads every row of ComponentQuery, not only validData, leaving out rows with a
               // null country code or measure.
               series.data = ((List<object[]>)ComponentDataDto.ComponentQuery).Where(x => x[1] != null && x[CurrentMode + 3] != null).Select(x => new HeatmapChartSeriesData
                    {
                        code = x[1].ToString().ToTitleCase(),
                        value = (int)decimal.Parse(Convert.ToString(x[CurrentMode+3], CultureInfo.InvariantCulture), CultureInfo.InvariantCulture),
                    }).ToList();
                    ChartData.ChartSeries.Add(series);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
        }
    }

    /// <summary>
    /// Builds one point with the same rules as the projection in PrepareData. It throws on a null
    /// column 1 or measure, on non-numeric text, or on a value outside the int range.
    /// </summary>
    private HeatmapChartSeriesData CreateSeriesData(object[] x)
    {
        return new HeatmapChartSeriesData
        {
            code = x[1].ToString().ToTitleCase(),
            value = (int)decimal.Parse(Convert.ToString(x[CurrentMode + 3], CultureInfo.InvariantCulture), CultureInfo.InvariantCulture),
        };
    }

    /// <summary>
    /// Entry point for new data. The module is imported and the .NET reference registered before
    /// PrepareData runs; failures in those steps reach the caller, while failures inside
    /// createLinechart are only logged.
    /// </summary>
    public override async Task SetChartData(ComponentDataDtoUI data, List<FilterValueDto> FilterList = null)
    {
        ComponentDataDto = data;
        StateHasChanged();
        module = await _js.InvokeAsync<IJSObjectReference>("import", "/_content/Stingray.Dashboard.Components/ChartJs/HeatmapChart.js");

        filterList = FilterList;
        dotNetHelper = DotNetObjectReference.Create(this);
        await _js.InvokeVoidAsync("DotNetHelper.setDotNetHelper", dotNetHelper, UniqueId.ToString());

        ComponentDataDto = data;

        await PrepareData();
        var converter = new ExpandoObjectConverter();

        // Serialized after PrepareData, so the JSON holds the freshly built series, or an empty
        // series list after a caught error.
        var dataSourceJson = JsonConvert.SerializeObject(ChartData, converter);

        var chartConfigurationJson = data.ComponentConfigurationAsJson;

        try
        {
            await module.InvokeVoidAsync("createLinechart", data.ComponentConfigurationObject, dataSourceJson, ComponentDataDto.Id.ToString(), UniqueId, PreviewUniqeId, ComponentDataDto.Name, ComponentDataDto.Colors,ComponentDataDto.FirstXAxisLabel,ComponentDataDto.SecondXAxisLabel,ComponentDataDto.YAxisLabel, ComponentDataDto.Title, ComponentDataDto.Subtitle);
        }
        catch (Exception ex)
        {
            Console.WriteLine(ex);
        }

        StateHasChanged();
    }

    /// <summary>
    /// Redraws with another measure column. It reads the ComponentDataDto stored by SetChartData,
    /// so it needs that call to have happened first.
    /// </summary>
    public override async Task SetCurrentMode(int mode)
    {
        StateHasChanged();
        module = await _js.InvokeAsync<IJSObjectReference>("import", "/_content/Stingray.Dashboard.Components/ChartJs/HeatmapChart.js");
        dotNetHelper = DotNetObjectReference.Create(this);
        await _js.InvokeVoidAsync("DotNetHelper.setDotNetHelper", dotNetHelper, UniqueId.ToString());
        // Set before PrepareData, which reads it to pick column mode + 3; for example, mode 2
        // draws column 5.
        CurrentMode = mode;
        await PrepareData();
        var dataSourceJson = JsonConvert.SerializeObject(ChartData);

        try
        {
            await module.InvokeVoidAsync("createLinechart", ComponentDataDto.ComponentConfigurationObject, dataSourceJson, ComponentDataDto.Id.ToString(), UniqueId.ToString(), PreviewUniqeId, ComponentDataDto.Name, ComponentDataDto.Colors, ComponentDataDto.FirstXAxisLabel, ComponentDataDto.SecondXAxisLabel, ComponentDataDto.YAxisLabel, ComponentDataDto.Title, ComponentDataDto.Subtitle);
        }
        catch (Exception ex)
        {
            Console.WriteLine(ex);
        }

        StateHasChanged();
    }
    /// <summary>
    /// Replaced by PrepareData on every call rather than cleared, so points from earlier data never
    /// carry over.
    /// </summary>
    private HeatmapChartData ChartData { get; set; } = new HeatmapChartData();

}
