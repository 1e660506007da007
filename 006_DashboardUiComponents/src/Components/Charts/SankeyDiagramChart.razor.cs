/*
 * Draws a Sankey diagram from the rows in ComponentDataDto.ComponentQuery by turning them into
 * source, target and value links and sending them as JSON to the createLinechart function of a
 * JavaScript module. SetChartData and SetCurrentMode follow the same path: import the module,
 * register a DotNetObjectReference with DotNetHelper.setDotNetHelper, rebuild ChartData in
 * PrepareData, then call the script. SetCurrentMode reuses the ComponentDataDto stored by
 * SetChartData, so SetChartData has to run first. PrepareData sets validSeriesCount, and
 * BuildRenderTree reads it to choose between the chart container and a localized notice.
 * PointClickEvent is callable from script and passes a clicked point's position and component name
 * to ShowContextMenu.
 */
namespace Dashboard.UiComponents.Components.Charts
{
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Dashboard.Dto.Charts;
    using Dashboard.Dto.Controls;
    using Dashboard.UiComponents.Components.BaseComponents;
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Rendering;
    using Microsoft.Extensions.Configuration;
    using Microsoft.Extensions.Localization;
    using Microsoft.JSInterop;
    using Newtonsoft.Json;
    using System.Linq;
    using Dashboard.Dto.Localization;
    using System;
    using System.Globalization;
    using Dashboard.Dto.Filters;

    public class SankeyDiagramChart : ChartBase
    {
        private DotNetObjectReference<SankeyDiagramChart> dotNetHelper;

        private IJSObjectReference module;

        private List<FilterValueDto> filterList;

        /// <summary>
        /// Declared with new, so it hides the base property. Code that goes through the ChartBase
        /// type reads the base property, not the value set here.
        /// </summary>
        public new ComponentDataDtoUI ComponentDataDto { get; set; }

        public int ChartType { get; set; }

        [Parameter]
        public ControlWithComponentsDto Control { get; set; }

        /// <summary>
        /// Picks the value column that PrepareData and PointClickEvent read, at index CurrentMode +
        /// 3. It starts at 0, so column 3 is used until SetCurrentMode changes it.
        /// </summary>
        private int CurrentMode { get; set; }

        [Parameter]
        public List<string> Color { get; set; } 

        [Inject]
        private IConfiguration _config { get; set; }

        [Inject]
        private IStringLocalizer<DashboardResource> Loc { get; set; }

        [Inject]
        private IJSRuntime _js { get; set; }

        /// <summary>
        /// Starts true, so the first render shows the empty chart container, not the notice.
        /// </summary>
        private bool validSeriesCount { get; set; } = true;

        public bool IsIndexed { get; set; } = true;

        private SankeyDiagramData ChartData { get; set; } = new SankeyDiagramData();

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The two branches use different sequence numbers (0–5 and 6–9), so the render diff
            // never confuses the container with the notice.
            if (validSeriesCount)
            {
                builder.OpenElement(0, "figure");
                builder.AddAttribute(1, "class", "highcharts-figure");
                builder.AddAttribute(2, "style", "height: 100%");
                builder.OpenElement(3, "div");
                builder.AddAttribute(4, "class", "h-100");
                // The id is built from UniqueId and PreviewUniqeId, and both values are also
                // passed to createLinechart.
                builder.AddAttribute(5, "id", $"container-{UniqueId}{PreviewUniqeId}");
                builder.CloseElement();
                builder.CloseElement();
                return;
            }

            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "style", "display: flex; align-items: center; height: 100%; align-self: center;");
            builder.OpenElement(8, "span");
            builder.AddContent(9, Loc["The data returned is too large to display."].Value);
            builder.CloseElement();
            builder.CloseElement();
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            await base.OnAfterRenderAsync(firstRender);
        }

        [JSInvokable("PointClickEvent")]
        public async Task PointClickEvent(int index,string seriesName,string categoryName, double x, double y)
        {
            if (this.ShowContextMenu != null)
            {
                string component;
                // True when every row with a non-null column 2 holds the text "OneAxisMode". All
                // also returns true when no such row exists.
                var isOneAxisMode = ((List<object[]>)this.ComponentDataDto.ComponentQuery).Where(e => e[2] != null)
                        .All(g => g[2].ToString() == "OneAxisMode");

                if (isOneAxisMode)
                {
                    // In one-axis mode the point index picks one of the rows drawn, and that row's
                    // source becomes the menu target.
                    component = ((List<object[]>)this.ComponentDataDto.ComponentQuery).Where(x => x[1] != null && x[2] != null && x[this.CurrentMode + 3] != null).ToList()[index][1].ToString();
                }
                else
                {
                    // Outside one-axis mode, the category name supplied by the script is used
                    // directly.
                    component = categoryName;
                }

                this.ShowContextMenu(x, y, component);
            }
        }

        [JSInvokable("ViewChartTable")]
        public async Task ViewChartTable(string ComponentTableId)
        {
            return;
        }

        private async Task PrepareData()
        {
            // Replaced on every call, so links from an earlier mode or data set never carry over.
            this.ChartData = new SankeyDiagramData
            {
                Categories = new List<SankeyDiagramCategories>(),
                ChartSeries = new List<SankeyDiagramSeries>()
            };
            try
            {
                // Non-empty DefaultCategories take priority. Otherwise categories come only from
                // the source values in column 1, not from the targets in column 2.
                if (ComponentDataDto.ComponentConfiguration.DefaultCategories != null && ComponentDataDto.ComponentConfiguration.DefaultCategories.Any())
                {
                    this.ChartData.Categories = ComponentDataDto.ComponentConfiguration.DefaultCategories.Select(c => new SankeyDiagramCategories()
                    {
                        Id = c.ToString()
                    }).ToList();
                }
                else
                {
                    this.ChartData.Categories = ((List<object[]>)this.ComponentDataDto.ComponentQuery).Where(c => c[1] != null).Select(c => new
                        SankeyDiagramCategories()
                    {
                        Id = c[1].ToString()
                    }).Distinct().ToList();
                }

                // A negative mode skips the link step, so ChartSeries stays empty.
                if (this.CurrentMode >= 0)
                {
                    // For example, mode 2 reads values from column 5. Each value goes through
                    // Convert.ToString and double.Parse with the invariant culture, so a stored
                    // 2.5 becomes "2.5" and then 2.5 whatever the UI culture is.
                    var firstSelectedIndex = this.CurrentMode + 3;

                    // Rows with a null source, target or value are left out. If any row fails here
                    // (short row or non-numeric value), the assignment never happens and
                    // ChartSeries stays the empty list set above.
                    this.ChartData.ChartSeries = ((List<object[]>)this.ComponentDataDto.ComponentQuery).Where(x => x[1] != null && x[2] != null && x[firstSelectedIndex] != null).Select(x => new SankeyDiagramSeries
                    {
                        From = x[1].ToString(),
                        To = x[2].ToString(),
                        Y = double.Parse(Convert.ToString(x[firstSelectedIndex], CultureInfo.InvariantCulture), CultureInfo.InvariantCulture),
                    }).ToList();
                }
            }
            catch(Exception ex)
            {
                // The exception is only written to the console. The limit check below still runs
                // on whatever ChartData holds.
                Console.WriteLine(ex);
            }
                        
            // The limit comes from the SeriesCount configuration key. This line is outside the try
            // block, so if the key is missing or not an integer, int.Parse throws out of
            // PrepareData. With SeriesCount 500, 501 links trigger the notice and 500 links draw
            // the chart.
            if (this.ChartData.ChartSeries != null && this.ChartData.ChartSeries.Count <= int.Parse(_config["SeriesCount"]))
            {
                validSeriesCount = true;
            }
            else
            {
                // Cleared so that the JSON sent to the script holds no links when the notice is
                // shown.
                this.ChartData.ChartSeries = new List<SankeyDiagramSeries>();
                validSeriesCount = false;
            }
            // Renders the container or the notice for this validSeriesCount before the script
            // draws into the container.
            StateHasChanged();
        }

        public override async Task SetChartData(ComponentDataDtoUI data, List<FilterValueDto> FilterList = null)
        {
            ComponentDataDto = data;
            // Renders with the new data before the module import awaits.
            StateHasChanged();

            module = await _js.InvokeAsync<IJSObjectReference>("import",
                "/_content/Stingray.Dashboard.Components/ChartJs/SankeyDiagram.js");

            filterList = FilterList;
            dotNetHelper = DotNetObjectReference.Create(this);

            // Registers the reference under the string form of UniqueId. PointClickEvent is
            // invoked through this reference.
            await _js.InvokeVoidAsync("DotNetHelper.setDotNetHelper", dotNetHelper, UniqueId.ToString());

            ComponentDataDto = data;
            await PrepareData();

            // Serialized only after PrepareData, so an over-limit data set is sent with an empty
            // series list.
            var seriesDataJson = JsonConvert.SerializeObject(ChartData);
            try
            {
                // Script errors are logged and not rethrown, so the StateHasChanged call below
                // still runs.
                await module.InvokeVoidAsync("createLinechart",
                data.ComponentConfigurationObject,
                seriesDataJson,
                ComponentDataDto.Id.ToString(),
                UniqueId,
                PreviewUniqeId,
                ComponentDataDto.Name,
                ComponentDataDto.Colors,
                ComponentDataDto.FirstXAxisLabel,
                ComponentDataDto.SecondXAxisLabel,
                ComponentDataDto.YAxisLabel,
                ComponentDataDto.Title,
                ComponentDataDto.Subtitle
                );
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
            StateHasChanged();
        }

        /// <summary>
        /// Uses the ComponentDataDto and the configuration object stored by an earlier SetChartData
        /// call.
        /// </summary>
        public override async Task SetCurrentMode(int mode)
        {
            StateHasChanged();

            module = await _js.InvokeAsync<IJSObjectReference>("import",
                "/_content/Stingray.Dashboard.Components/ChartJs/SankeyDiagram.js");

            dotNetHelper = DotNetObjectReference.Create(this);

            await _js.InvokeVoidAsync("DotNetHelper.setDotNetHelper", dotNetHelper, UniqueId.ToString());

            // Set before PrepareData so the rebuild reads the new value column.
            this.CurrentMode = mode;
            await PrepareData();

            var seriesDataJson = JsonConvert.SerializeObject(ChartData);
            try
            {
                await module.InvokeVoidAsync("createLinechart",
                ComponentDataDto.ComponentConfigurationObject,
                seriesDataJson,
                ComponentDataDto.Id.ToString(),
                UniqueId.ToString(),
                PreviewUniqeId,
                ComponentDataDto.Name,
                ComponentDataDto.Colors,
                ComponentDataDto.FirstXAxisLabel,
                ComponentDataDto.SecondXAxisLabel,
                ComponentDataDto.YAxisLabel,
                ComponentDataDto.Title,
                ComponentDataDto.Subtitle
                );
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
            StateHasChanged();
        }
    }
}
