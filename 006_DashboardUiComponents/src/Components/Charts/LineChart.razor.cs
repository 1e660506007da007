/*
 * Renders a line chart from the rows of ComponentDataDto.ComponentQuery, which are object arrays
 * read by position. Column 1 is the category, column 2 is either the marker "OneAxisMode" or a
 * series key, and columns from 3 up are measures. PrepareData builds either one series across the
 * categories or one series per distinct column 2 value, capping the series count with the
 * SeriesCount configuration value. FillSeriesData places at most one point per category into a
 * series. SetChartData must run first to store the data, and SetCurrentMode then changes the
 * measure column. Both serialize LineChartData and pass it, with labels and colors, to a
 * dynamically imported script module.
 */
using Blazored.LocalStorage;
using Dashboard.Dto.Charts;
using Dashboard.Dto.Controls;
using Dashboard.Dto.Enums;
using Dashboard.Dto.Filters;
using Dashboard.Dto.Localization;
using Dashboard.UiComponents.Components.BaseComponents;
using Dashboard.UiComponents.Extenstions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Configuration;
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

public class LineChart : ChartBase
{
    [Inject] private IJSRuntime _js { get; set; }
    [Inject] private IStringLocalizer<DashboardResource> Loc { get; set; }
    /// <summary>
    /// Supplies SeriesCount, which is parsed as an int on every PrepareData call.
    /// </summary>
    [Inject] private IConfiguration _config { get; set; }

    private DotNetObjectReference<LineChart> dotNetHelper;
    private IJSObjectReference module;
    private  List<FilterValueDto> filterList;
    /// <summary>
    /// Set by PrepareData; it becomes false once the series groups outnumber SeriesCount, which
    /// makes BuildRenderTree show the localized message instead of the chart container.
    /// </summary>
    private bool validSeriesCount { get; set; } = true;
    public bool IsIndexed { get; set; } = true;
    public ComponentDataDtoUI ComponentDataDto { get; set; }
    public int ChartType { get; set; }
    /// <summary>
    /// Selects measure column CurrentMode + 3 in the per-series mode; the one-series mode always
    /// reads column 3. It stays 0 until SetCurrentMode runs.
    /// </summary>
    private int CurrentMode { get; set; }
    [Parameter]
    public ControlWithComponentsDto Control { get; set; }
    [Parameter]
    public List<string> Color { get; set; }
    /// <summary>
    /// May be absent, hence the null-conditional calls; PrepareData and FillSeriesData pass
    /// exception messages to it at error level.
    /// </summary>
    [CascadingParameter]
    public Func<UiMessageLevelEnumDto, string, string, Task> ShowMessage { get; set; }

    /// <summary>
    /// Chooses between the container and the localized message by validSeriesCount; the container
    /// id joins UniqueId and PreviewUniqeId, as passed to createLinechart.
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
    /// Callable from script. It resolves the clicked column name and hands it, with the click
    /// position, to ShowContextMenu; in the per-series mode the script's categoryName is used as it
    /// is.
    /// </summary>
    [JSInvokable("PointClickEvent")] public async Task PointClickEvent(int index, string seriesName, string categoryName, double x, double y)
    {
        if (ShowContextMenu != null)
        {
            var ColumnName = "";
            // All() is also true when no row has a column 2 value. Then index is a position in the
            // rows with a column 1 value, the categories drawn.
            if (((List<object[]>)ComponentDataDto.ComponentQuery).Where(e => e[2] != null).All(g => g[2].ToString() == "OneAxisMode"))
            {
                ColumnName = ((List<object[]>)ComponentDataDto.ComponentQuery).Where(e => e[1] != null).ToList()[index][1].ToString();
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
    private LineChartData LineChartData { get; set; } = new LineChartData();
    private List<TrendLineChartData> TrendChartData { get; set; } = new List<TrendLineChartData>();
    /// <summary>
    /// Replaces LineChartData on every call. Any exception, such as a missing or non-numeric
    /// SeriesCount, is logged and reported through ShowMessage.
    /// </summary>
    private async Task PrepareData()
    {
        try
        {
            //If OneAxisMode is selected
            if (((List<object[]>)ComponentDataDto.ComponentQuery).Where(x => x[2] != null).All(x => x[2].ToString() == "OneAxisMode"))
            {

                // Categories are not de-duplicated in this branch, so a repeated column 1 value
                // appears twice on the axis, in row order.
                LineChartData = new LineChartData()
                {
                    Categories = ((List<object[]>)ComponentDataDto.ComponentQuery).Where(x => x[1] != null).Select(c => c[1].ToString()).ToArray(),
                    ChartSeries = new List<LineSeries>()
                };
                var validData = ((List<object[]>)ComponentDataDto.ComponentQuery).Where(x => x[1] != null && x[2] != null && x[2].ToString() != "");

                // One group per distinct category. For example, rows (Jan, OneAxisMode, 10) and
                // (Feb, OneAxisMode, 20) give groups Jan and Feb; with SeriesCount 5, both become
                // points (Jan, 10) and (Feb, 20) of one series named by FirstXAxisLabel.
                var multipleSeries = validData.GroupBy(c => c[1].ToString());
                // int.Parse throws when "SeriesCount" is missing or not numeric. The exception is
                // caught and shown below, leaving the freshly reset LineChartData with no series.
                // More groups than the limit switches the render to the message.
                if (multipleSeries != null && multipleSeries.Count() <= int.Parse(_config["SeriesCount"]))
                {
                    validSeriesCount = true;
                    var firstSeries = new LineSeries
                    {
                        Name = (ComponentDataDto.FirstXAxisLabel),
                        Series = new List<SeriesPoint>()
                    };
                    // Each group holds only its own category, so each call adds at most one point
                    // and skips the categories the group lacks, because isFirstXaxis stays true.
                    foreach (var groupedData in multipleSeries)
                    {
                        var firstAxisModeData = 3;
                        FillSeriesData(firstSeries, firstAxisModeData, groupedData);
                    }
                    LineChartData.ChartSeries.Add(firstSeries);
                }
                else
                {
                    validSeriesCount = false;
                }
            }
            // Get Series count from configuration and pass in max limit of series
            else
            {
                // Per-series mode: one series per distinct column 2 value, all sharing one
                // category axis.
                LineChartData = new LineChartData()
                {
                    Categories = Array.Empty<string>(),
                    ChartSeries = new List<LineSeries>()
                };
                if (ComponentDataDto.ComponentConfiguration.DefaultCategories is not null && ComponentDataDto.ComponentConfiguration.DefaultCategories.Any())
                {
                    // FillSeriesData matches categories to column 1 text exactly, so with this
                    // suffix a default category of 2021 only finds rows whose column 1 reads
                    // 2021.0.
                    LineChartData.Categories = ComponentDataDto.ComponentConfiguration.DefaultCategories.Select(c => c + ".0").ToArray();
                }
                else
                {
                    //Get First X-Axis
                    LineChartData.Categories = ((List<object[]>)ComponentDataDto.ComponentQuery).Where(x => x[1] != null).Select(c => c[1].ToString()).Distinct().ToArray();
                }

                // Unlike the one-series branch, rows whose column 2 is an empty string still form
                // a group, keyed by the empty string.
                var multipleSeries = ((List<object[]>)ComponentDataDto.ComponentQuery).Where(x => x[2] != null).GroupBy(c => c[2].ToString());
                if (multipleSeries != null && multipleSeries.Count() <= int.Parse(_config["SeriesCount"]))
                {
                    validSeriesCount = true;
                    // A negative mode leaves validSeriesCount true but adds no series.
                    if (CurrentMode >= 0)
                    {
                        var secondAxisModeData = CurrentMode + 3;
                        var groups = multipleSeries;
                        foreach (var groupedData in groups)
                        {
                            var series = new LineSeries
                            {
                                Name = (groupedData.Key.ToString()),
                                Series = new List<SeriesPoint>()
                            };
                            // Passing false makes FillSeriesData fill gaps: with categories A and
                            // B and a group holding only (A, 5), the series gets (A, 5) and (B,
                            // 0).
                            FillSeriesData(series, secondAxisModeData, groupedData, false);
                            LineChartData.ChartSeries.Add(series);
                        }
                    }
                }
                else
                {
                    validSeriesCount = false;
                }
            }
        }
        catch (Exception ex)
        {
            Console.WriteLine(ex);
            ShowMessage?.Invoke(UiMessageLevelEnumDto.Error, ex.Message, null);
        }
    }

    /// <summary>
    /// Walks LineChartData.Categories in order and takes, for each, the first row of seriesWithData
    /// whose column 1 text equals the category; later rows of the same category are ignored. A
    /// point with the same X, Y and Name as one already present is not added again, and data, rowno
    /// and Series grow together. A parse failure stops the loop, keeps the points added so far, and
    /// is reported through ShowMessage.
    /// </summary>
    private void FillSeriesData(LineSeries series, int firstSelectedIndex, IGrouping<object, object[]> seriesWithData,  bool isFirstXaxis = true)
    {
        try
        {
            // Get name of First X-Axis
            var Name = series.Name;
            // Null column 1 values become an empty key, which only an empty category can match.
            var result = seriesWithData.ToList().GroupBy(row => row[1]?.ToString() ?? "").ToList();
            foreach (var category in LineChartData.Categories)
            {
                var data = result.FirstOrDefault(x => x.Key == category)?.ToList().FirstOrDefault();
                // Gap points use Y 0 and rowno "0", so in data a missing category looks the same
                // as a real zero.
                if (data == null && !isFirstXaxis)
                {
                    var newSeries = new SeriesPoint(){Y=0, X=category, Name=Name};
                    if (!series.Series.Any(x=>x.Y==newSeries.Y && x.X==newSeries.X && x.Name == newSeries.Name))
                    {
                        series.data.Add(0);
                        series.rowno.Add("0");
                        series.Series.Add(newSeries);
                    }
                }
                else if (data != null)
                {
                    // The color column is colorindex shifted by the option count from GetModesData
                    // minus one. Each matched row overwrites series.color, so the last category
                    // with a row sets it.
                    if (ComponentDataDto.ComponentConfiguration.colorindex != null)
                    {
                        series.color = data[ComponentDataDto.ComponentConfiguration.colorindex.Value + GetModesData().Options.Count - 1].ToString();
                    }
                    // A null measure counts as 0, and non-numeric text throws. Parsing uses the
                    // invariant culture, so "1.5" reads as 1.5 whatever the UI culture.
                    var newSeries = new SeriesPoint(){ Y = Double.Parse(Convert.ToString(data[firstSelectedIndex] ?? "0", CultureInfo.InvariantCulture), CultureInfo.InvariantCulture), X= data[1].ToString(), Name = Name};
                    if (! series.Series.Any(x=>x.Y==newSeries.Y && x.X==newSeries.X && x.Name == newSeries.Name))
                    {
                        series.data.Add(Double.Parse(Convert.ToString(data[firstSelectedIndex] ?? "0", CultureInfo.InvariantCulture), CultureInfo.InvariantCulture));
                        series.rowno.Add(data[1].ToString());
                        series.Series.Add(newSeries);
                    } 
                }

            }
        }
        catch (Exception ex)
        {
            Console.WriteLine(ex);
            ShowMessage?.Invoke(UiMessageLevelEnumDto.Error, ex.Message, null);
        }
    }
    /// <summary>
    /// Stores the data, imports the module and registers a fresh DotNetObjectReference under
    /// UniqueId before PrepareData runs. Errors before the module call reach the caller, while
    /// createLinechart errors are only logged.
    /// </summary>
    public override async Task SetChartData(ComponentDataDtoUI data, List<FilterValueDto> FilterList = null)
    {
        ComponentDataDto = data;
        StateHasChanged();
        module = await _js.InvokeAsync<IJSObjectReference>("import", "/_content/Stingray.Dashboard.Components/ChartJs/LineChart.js");

        filterList = FilterList;
        dotNetHelper = DotNetObjectReference.Create(this);
        await _js.InvokeVoidAsync("DotNetHelper.setDotNetHelper", dotNetHelper, UniqueId.ToString());

        ComponentDataDto = data;
        await PrepareData();

        // Serialized after PrepareData, so the script gets the rebuilt categories and series, or
        // whatever PrepareData had built before a caught error.
        var dataSourceJson = JsonConvert.SerializeObject(LineChartData);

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
    /// Reuses the ComponentDataDto stored by SetChartData, so it needs that call to have happened
    /// first. CurrentMode is set before PrepareData so that the new column is read.
    /// </summary>
    public override async Task SetCurrentMode(int mode)
    {
        StateHasChanged();
        module = await _js.InvokeAsync<IJSObjectReference>("import", "/_content/Stingray.Dashboard.Components/ChartJs/LineChart.js");
        dotNetHelper = DotNetObjectReference.Create(this);
        await _js.InvokeVoidAsync("DotNetHelper.setDotNetHelper", dotNetHelper, UniqueId.ToString());
        CurrentMode = mode;
        await PrepareData();
        var dataSourceJson = JsonConvert.SerializeObject(LineChartData);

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
}
