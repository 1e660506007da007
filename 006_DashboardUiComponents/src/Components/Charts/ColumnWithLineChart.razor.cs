/*
 * Builds a combined column-and-line chart. Rows of ComponentDataDto.ComponentQuery are grouped
 * into one series per distinct name and type pair, with one point per category, and the result is
 * serialized and passed to a JavaScript module. SetChartData stores the data and SetCurrentMode
 * chooses which value column to plot. Both import the module, register a .NET reference for
 * callbacks, rebuild the series through PrepareData and call createLinechart. SetCurrentMode reads
 * ComponentDataDto, so SetChartData has to have run first. When the series count exceeds the
 * SeriesCount setting, a localized message is rendered instead of the chart container.
 */
using Dashboard.Dto.Charts;
using Dashboard.Dto.Controls;
using Dashboard.UiComponents.Components.BaseComponents;
using System.Dynamic;
using Microsoft.JSInterop;
using Newtonsoft.Json;
using Dashboard.Dto.Localization;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Configuration;
using System.Globalization;
using Microsoft.AspNetCore.Components;
using Dashboard.Dto.Filters;

namespace Dashboard.UiComponents.Components.Charts
{
    public class ColumnWithLineChart : ChartBase
    {
        [Parameter]
        public bool IsIndexed { get; set; } = true;
        [Inject]
        private IConfiguration _config { get; set; }
        [Inject] private IStringLocalizer<DashboardResource> Loc { get; set; }

        [Inject]
        private IJSRuntime _js { get; set; }

        [Parameter]
        public ControlWithComponentsDto Control { get; set; }

        [Parameter]
        public List<string> Color { get; set; }

        public LineChartData chartLineData { get; set; } = new LineChartData();

        [Parameter]
        public int ChartType { get; set; }

        [Parameter]
        public ComponentDataDtoUI ComponentDataDto { get; set; }

        private DotNetObjectReference<ColumnWithLineChart> dotNetHelper;
        private IJSObjectReference module;

        /// <summary>
        /// Set by PrepareData; false switches BuildRenderTree from the chart container to the
        /// localized too-large message.
        /// </summary>
        bool validSeriesCount { get; set; } = true;
        /// <summary>
        /// Zero-based mode; PrepareData reads each plotted value from column currentMode + 3 of a
        /// row.
        /// </summary>
        private int currentMode { get; set; }
        private int modeCount { get; set; }
        private List<FilterValueDto> filterList;

        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            if (validSeriesCount)
            {
                __builder.OpenElement(0, "figure");
                __builder.AddAttribute(1, "class", "highcharts-figure");
                __builder.AddAttribute(2, "style", "height: 100%");
                __builder.OpenElement(3, "div");
                __builder.AddAttribute(4, "class", "h-100");
                // The container id joins UniqueId and PreviewUniqeId, the same two values that are
                // passed to createLinechart.
                __builder.AddAttribute(5, "id", $"container-{UniqueId}{PreviewUniqeId}");
                __builder.CloseElement();
                __builder.CloseElement();
            }
            else
            {
                __builder.OpenElement(6, "div");
                __builder.AddAttribute(7, "style", "display: flex; align-items: center; height: 100%; align-self: center;");
                __builder.OpenElement(8, "span");
                __builder.AddContent(9, Loc["The data returned is too large to display."]);
                __builder.CloseElement();
                __builder.CloseElement();
            }
        }
        protected override void OnInitialized()
        {
            if (ComponentDataDto != null)
            {
                // Defaults to 1 when no switch options are configured, while SetCurrentMode and
                // SetChartData recompute it with 0 as the default.
                modeCount = this.ControlConfig?.Switch?.Options?.Count ?? 1;
            }
        }
        /// <summary>
        /// Rebuilds chartLineData from scratch on every call. Each row is read as column 1
        /// category, column 2 series name and last column series type, with the value at column
        /// currentMode + 3. ComponentQuery must hold a List&lt;object[]&gt;, or the cast throws.
        /// </summary>
        void PrepareData()
        {

            chartLineData = new LineChartData()
            {
                Categories = Array.Empty<string>(),
                ChartSeries = new List<LineSeries>()
            };
            // Configured default categories take precedence over categories found in the data, and
            // they fix the order of the points.
            if (ComponentDataDto.ComponentConfiguration.DefaultCategories != null && ComponentDataDto.ComponentConfiguration.DefaultCategories.Any())
            {
                chartLineData.Categories = ComponentDataDto.ComponentConfiguration.DefaultCategories.Select(c => c.ToString()).ToArray();
            }
            else
            {
                // Distinct column 1 texts in first-seen order; a row with a null category adds a
                // null entry.
                chartLineData.Categories = ((List<object[]>)ComponentDataDto.ComponentQuery).Select(c => c[1]?.ToString()).Distinct().ToArray();
            }

            // Each series name comes once as a column and once as a line (the last column of the row).
            var seriesNames = ((List<object[]>)ComponentDataDto.ComponentQuery).Select(c => (c[2]?.ToString(), c[^1]?.ToString())).Distinct().ToArray();

            // Mode 0 reads column 3, mode 1 reads column 4, and so on.
            var firstSelectedIndex = currentMode + 3;
            foreach (var (name, type) in seriesNames)
            {
                var series = new LineSeries
                {
                    Name = name,
                    Series = new List<SeriesPoint>()
                };

                // Every series gets exactly one point per category, in category order, so all
                // series line up on the same x positions.
                foreach (var category in chartLineData.Categories)
                {
                    // Only the first row matching category, series and type is used; later
                    // duplicates are ignored.
                    var point = ((List<object[]>)ComponentDataDto.ComponentQuery)
                        .FirstOrDefault(x => x[1]?.ToString() == category && x[2]?.ToString() == name && x[^1]?.ToString() == type);

                    if (point != null)
                    {
                        // Every matched row has this series' type, since the match includes it.
                        series.ChartSeriesType = point[point.Length - 1]?.ToString();
                        // A null value is read as "0", and the text is parsed with the invariant
                        // culture, so "2.5" gives 2.5 while non-numeric text throws
                        // FormatException.
                        series.Series.Add(new SeriesPoint
                        {
                            Y = double.Parse(Convert.ToString(point[firstSelectedIndex] ?? "0", CultureInfo.InvariantCulture), CultureInfo.InvariantCulture),
                            X = point[1]?.ToString(),
                            Name = name
                        });
                        if (ComponentDataDto.ComponentConfiguration.colorindex.HasValue)
                        {
                            // The colour column is colorindex plus the switch option count minus
                            // one; with colorindex 2 and three options it is column 4.
                            // ControlConfig.Switch.Options must be non-null when colorindex is
                            // set.
                            series.color = point[ComponentDataDto.ComponentConfiguration.colorindex.Value + ControlConfig.Switch.Options.Count - 1]?.ToString();
                        }
                        series.data.Add(double.Parse(Convert.ToString(point[firstSelectedIndex] ?? "0", CultureInfo.InvariantCulture), CultureInfo.InvariantCulture));
                        series.rowno.Add(point[1]?.ToString());
                    }
                    else
                    {
                        // A category with no matching row still gets a point, with Y set to 1 and
                        // a data entry of "1", which keeps the per-category alignment.
                        series.Series.Add(new SeriesPoint
                        {
                            Y = 1,
                            X = category,
                            Name = name
                        });
                        series.data.Add("1");
                        series.rowno.Add(category);
                    }
                }

                chartLineData.ChartSeries.Add(series);
            }



            // int.Parse throws if the SeriesCount setting is missing or not an integer. Above the
            // limit the series list is emptied, so createLinechart receives no series.
            if (chartLineData.ChartSeries != null && chartLineData.ChartSeries.Count <= int.Parse(_config["SeriesCount"]))
            {
                validSeriesCount = true;
            }
            else
            {
                chartLineData.ChartSeries = new List<LineSeries>();
                validSeriesCount = false;
            }

            // Re-renders so that BuildRenderTree picks up the new validSeriesCount.
            StateHasChanged();
        }


        [JSInvokable("ViewChartTable")]
        public async Task ViewChartTable(string ComponentTableId)
        {
        }
        /// <summary>
        /// PrepareData runs outside the try, so its exceptions reach the caller, while errors from
        /// the createLinechart call are only written to the console.
        /// </summary>
        public override async Task SetCurrentMode(int mode)
        {

            currentMode = mode;
            modeCount = this.ControlConfig?.Switch?.Options?.Count ?? 0;
            StateHasChanged();
            // On every call the module is imported again and a new DotNetObjectReference is
            // registered under UniqueId, before the data is rebuilt.
            module = await _js.InvokeAsync<IJSObjectReference>("import", "/_content/Stingray.Dashboard.Components/ChartJs/ColumnWithline.js");
            dotNetHelper = DotNetObjectReference.Create(this);
            await _js.InvokeVoidAsync("DotNetHelper.setDotNetHelper", dotNetHelper, UniqueId.ToString());

            PrepareData();

            var serializedChartDto = JsonConvert.SerializeObject(chartLineData);
            try
            {
                await module.InvokeVoidAsync("createLinechart", ComponentDataDto.ComponentConfigurationObject, serializedChartDto, ComponentDataDto.Id.ToString(), UniqueId.ToString(), PreviewUniqeId, ComponentDataDto.Name, ComponentDataDto.Colors, ComponentDataDto.FirstXAxisLabel,
                ComponentDataDto.SecondXAxisLabel,
                ComponentDataDto.YAxisLabel,
                ComponentDataDto.Title,
                ComponentDataDto.Subtitle);
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
        }
        /// <summary>
        /// Stores the incoming data and filters, then follows the same sequence as SetCurrentMode:
        /// import, register, PrepareData, draw. The current mode is left unchanged.
        /// </summary>
        public override async Task SetChartData(ComponentDataDtoUI data, List<FilterValueDto> FilterList = null)
        {
            this.modeCount = this.ControlConfig?.Switch?.Options?.Count ?? 0;

            ComponentDataDto = data;
            filterList = FilterList;
            StateHasChanged();
            module = await _js.InvokeAsync<IJSObjectReference>("import", "/_content/Stingray.Dashboard.Components/ChartJs/ColumnWithline.js");
            dotNetHelper = DotNetObjectReference.Create(this);
            await _js.InvokeVoidAsync("DotNetHelper.setDotNetHelper", dotNetHelper, UniqueId.ToString());
            ComponentDataDto = data;
            PrepareData();

            var serializedChartDto = JsonConvert.SerializeObject(chartLineData);
            var serializeconfig = data.ComponentConfigurationAsJson;
            try
            {
                await module.InvokeVoidAsync("createLinechart", data.ComponentConfigurationObject, serializedChartDto, ComponentDataDto.Id.ToString(), UniqueId.ToString(), PreviewUniqeId, ComponentDataDto.Name, ComponentDataDto.Colors, ComponentDataDto.FirstXAxisLabel,
                ComponentDataDto.SecondXAxisLabel,
                ComponentDataDto.YAxisLabel,
                ComponentDataDto.Title,
                ComponentDataDto.Subtitle);
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
        }

    }

}
