/*
 * Builds a donut chart with drilldown. Each category from column 1 of the query rows becomes one
 * slice whose value is the sum of its rows' values, and the rows' column 2 labels with their
 * values form that slice's drilldown. SetChartData stores the data and SetCurrentMode selects the
 * value column. Both import the JavaScript module, register a .NET reference under UniqueId,
 * rebuild ChartData through PrepareData and call createLinechart. PointClickEvent is called back
 * from script and forwards the click position and resolved category to ShowContextMenu. When the
 * row count exceeds the SeriesCount setting, a localized message replaces the chart.
 */
using Dashboard.Dto.Charts;
using Dashboard.Dto.Controls;
using Dashboard.UiComponents.Components.BaseComponents;
using System.Dynamic;
using Microsoft.JSInterop;
using Newtonsoft.Json;
using Microsoft.Extensions.Localization;
using Dashboard.Dto.Localization;
using Microsoft.Extensions.Configuration;
using Microsoft.AspNetCore.Components;
using Dashboard.Dto.Filters;
using System.Globalization;

namespace Dashboard.UiComponents.Components.Charts
{
    public class DonutChart : ChartBase
    {

        [Inject]
        private IConfiguration _config { get; set; }
        [Inject]
        private IStringLocalizer<DashboardResource> Loc { get; set; }
        /// <summary>
        /// Set by PrepareData from the row count; false makes BuildRenderTree show the too-large
        /// message instead of the container.
        /// </summary>
        bool validSeriesCount { get; set; } = true;
        [Inject]
        private IJSRuntime _js { get; set; }

        public bool IsIndexed { get; set; } = true;

        public ComponentDataDtoUI ComponentDataDto { get; set; }
        private DonutChartData ChartData { get; set; } = new DonutChartData();

        public int ChartType { get; set; }
        /// <summary>
        /// Selects the value column, CurrentMode + 3, that PrepareData sums into slices.
        /// </summary>
        private int CurrentMode { get; set; }

        [Parameter]
        public ControlWithComponentsDto Control { get; set; }
        [Parameter]
        public List<string> Color { get; set; }
        private DotNetObjectReference<DonutChart> dotNetHelper;
        private IJSObjectReference module;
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
        /// <summary>
        /// Called from script by its registered name, and it does nothing when no ShowContextMenu
        /// handler is set.
        /// </summary>
        [JSInvokable("PointClickEvent")]
        public async Task PointClickEvent(int index, string seriesName, string categoryName, double x, double y)
        {
            if (ShowContextMenu != null)
            {
                //check if oneaxis mode 
                string category;
                // When every row with a non-null column 2 holds "OneAxisMode", the category is
                // read from the row at the clicked index, among the rows with a column 1 value,
                // instead of the clicked name. With no such rows All is true, so this branch is
                // taken and index must be a valid index among those rows.
                if (((List<object[]>)ComponentDataDto.ComponentQuery)
                    .Where(e => e[2] != null)
                .All(g => g[2].ToString() == "OneAxisMode"))
                {
                    category = ((List<object[]>)ComponentDataDto.ComponentQuery).Where(e => e[1] != null).ToList()[index][1].ToString();
                }
                else
                {
                    category = categoryName;
                }
                // The click coordinates x and y are passed through unchanged; only the category
                // may be replaced.
                ShowContextMenu(x, y, category);
            }
        }
        [JSInvokable("ViewChartTable")]
        public async Task ViewChartTable(string ComponentTableId)
        {
        }
        /// <summary>
        /// Rebuilds ChartData on every call and, having no await, completes synchronously. Rows are
        /// cast from ComponentQuery as List&lt;object[]&gt;: column 1 is the category, column 2 the
        /// drilldown label, and the value sits at column CurrentMode + 3.
        /// </summary>
        async Task PrepareData()
        {
            ChartData = new DonutChartData()
            {
                Categories = Array.Empty<string>(),
                ChartSeries = new List<DonutSeries>()
            };

            if (ComponentDataDto.ComponentConfiguration.DefaultCategories != null && ComponentDataDto.ComponentConfiguration.DefaultCategories.Any())
            {
                // Each default becomes its text with ".0" appended, so 5 becomes "5.0"; a row
                // matches it only when its column 1 text is exactly that.
                ChartData.Categories = ComponentDataDto.ComponentConfiguration.DefaultCategories.Select(c => c.ToString() + ".0").ToArray();
            }
            else
            {
                // First-seen order; rows with a null in column 1 are left out.
                ChartData.Categories = ((List<object[]>)ComponentDataDto.ComponentQuery).Where(c => c[1] != null).Select(c => c[1].ToString()).Distinct().ToArray();
            }
            //validation of series count
            if (((List<object[]>)ComponentDataDto.ComponentQuery) != null && ((List<object[]>)ComponentDataDto.ComponentQuery).Count <= int.Parse(_config["SeriesCount"]))
            {
                validSeriesCount = true;
            }
            else
            {
                // This check counts rows, not slices, and int.Parse throws if the SeriesCount
                // setting is missing or not an integer. Above the limit Categories is emptied, so
                // the loop below adds no slices.
                ChartData = new DonutChartData()
                {
                    Categories = Array.Empty<string>(),
                    ChartSeries = new List<DonutSeries>()
                };
                validSeriesCount = false;
            }



            // A negative mode skips slice building and leaves ChartSeries empty.
            if (CurrentMode >= 0)
            {
                var firstSelectedIndex = CurrentMode + 3;


                foreach (var category in ChartData.Categories)
                {
                    // A row counts only when both its label and its value are non-null, so the two
                    // drilldown arrays built below pair up one to one.
                    var results = ((List<object[]>)ComponentDataDto.ComponentQuery)
                        .AsEnumerable()
                        .Where(x => x[2] != null && x[firstSelectedIndex] != null && x[1]?.ToString() == category).ToList();

                    DonutSeries ds = new DonutSeries()
                    {
                        drilldown = new DrilldownDonutSeries()
                        {
                            Name = category,
                            Categories = results
                                .Where(x => x[2] != null)
                                .Select(x => x[2].ToString())
                                .ToArray(),
                            Data = results
                                .Where(x => x[firstSelectedIndex] != null)
                                .Select(x => double.Parse(Convert.ToString(x[firstSelectedIndex], CultureInfo.InvariantCulture), CultureInfo.InvariantCulture))
                                .ToArray(),
                        }
                    };
                    // The slice value is the drilldown total. For example, rows with column 1 "A",
                    // column 2 "x" and "y" and column 3 values 2 and 3 in mode 0 give drilldown
                    // labels x and y, data 2 and 3, and Y 5.
                    ds.Y = ds.drilldown.Data.Sum();

                    ChartData.ChartSeries.Add(ds);
                }
            }



            StateHasChanged();
        }
        /// <summary>
        /// Stores the data and filters, then imports the module, registers the .NET reference,
        /// rebuilds ChartData and draws it. Errors from createLinechart are written to the console
        /// only.
        /// </summary>
        public override async Task SetChartData(ComponentDataDtoUI data, List<FilterValueDto> FilterList = null)
        {
            ComponentDataDto = data;
            StateHasChanged();
            module = await _js.InvokeAsync<IJSObjectReference>("import", "/_content/Stingray.Dashboard.Components/ChartJs/DonutChart.js");
            filterList = FilterList;
            dotNetHelper = DotNetObjectReference.Create(this);
            await _js.InvokeVoidAsync("DotNetHelper.setDotNetHelper", dotNetHelper, UniqueId.ToString());
            ComponentDataDto = data;
            await PrepareData();

            var serializedChartDto = JsonConvert.SerializeObject(ChartData);
            var serializeconfig = data.ComponentConfigurationAsJson;
            try
            {
                await module.InvokeVoidAsync("createLinechart", data.ComponentConfigurationObject, serializedChartDto, ComponentDataDto.Id.ToString(), UniqueId, PreviewUniqeId, ComponentDataDto.Name, ComponentDataDto.Colors, ComponentDataDto.FirstXAxisLabel,
                ComponentDataDto.SecondXAxisLabel,
                ComponentDataDto.YAxisLabel,
                ComponentDataDto.Title,
                ComponentDataDto.Subtitle);
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }

            // Re-renders after drawing so that a changed validSeriesCount takes effect.
            StateHasChanged();
        }

        /// <summary>
        /// Needs ComponentDataDto from an earlier SetChartData call. CurrentMode is set only after
        /// the module import and registration, just before PrepareData reads it.
        /// </summary>
        public override async Task SetCurrentMode(int mode)
        {
            StateHasChanged();
            module = await _js.InvokeAsync<IJSObjectReference>("import", "/_content/Stingray.Dashboard.Components/ChartJs/DonutChart.js");
            dotNetHelper = DotNetObjectReference.Create(this);
            await _js.InvokeVoidAsync("DotNetHelper.setDotNetHelper", dotNetHelper, UniqueId.ToString());
            CurrentMode = mode;
            await PrepareData();

            var serializedChartDto = JsonConvert.SerializeObject(ChartData);
            try
            {
                await module.InvokeVoidAsync("createLinechart", ComponentDataDto.ComponentConfigurationObject, serializedChartDto, ComponentDataDto.Id.ToString(), UniqueId.ToString(), PreviewUniqeId, ComponentDataDto.Name, ComponentDataDto.Colors, ComponentDataDto.FirstXAxisLabel,
                ComponentDataDto.SecondXAxisLabel,
                ComponentDataDto.YAxisLabel,
                ComponentDataDto.Title,
                ComponentDataDto.Subtitle);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }

            StateHasChanged();

        }
    }
}
