/*
 * Draws a pie chart whose drawing is done by a JavaScript module, while this class prepares the
 * data and handles clicks. SetChartData and SetCurrentMode both follow the same steps: import the
 * module, register a .NET object reference with the page script under UniqueId, run
 * prepareChartData, serialize the points and call createLinechart. prepareChartData turns
 * ComponentQuery rows into SeriesPoint items, choosing columns from row length, modeCount and
 * currentMode. It also clears the data when it exceeds the SeriesCount setting, which makes
 * BuildRenderTree show a message instead of the chart container.
 */
using Dashboard.Dto.Charts;
using Dashboard.Dto.Controls;
using Dashboard.Dto.Filters;
using Dashboard.Dto.Localization;
using Dashboard.UiComponents.Components.BaseComponents;
using Dashboard.UiComponents.Components.Controls;
using Humanizer;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using MudBlazor;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Syncfusion.Blazor.QueryBuilder;
using System.Data;
using System.Globalization;

namespace Dashboard.UiComponents.Components.Charts
{
    public class PieChart : Dashboard.UiComponents.Components.BaseComponents.ChartBase
    {
        [Inject] private IConfiguration _config { get; set; }
        [Inject] private IStringLocalizer<DashboardResource> Loc { get; set; }
        [Inject] private IJSRuntime _js { get; set; }

        /// <summary>
        /// Number of mode options from GetModesData, or 0 when there are none; prepareChartData
        /// uses it to tell row layouts apart.
        /// </summary>
        public int modeCount { get; set; }
        /// <summary>
        /// Index of the selected mode; a negative value makes prepareChartData return early and
        /// keep the previous points.
        /// </summary>
        public int currentMode { get; set; }

        public ComponentDataDtoUI ComponentDataDto { get; set; }
        public List<SeriesPoint> data { get; set; }

        /// <summary>
        /// Set only by prepareChartData and read by BuildRenderTree to choose between the chart
        /// container and the size message.
        /// </summary>
        bool validSeriesCount { get; set; } = true;
        public bool IsIndexed { get; set; } = true;

        [Parameter]
        public ControlWithComponentsDto Control { get; set; }
        [Parameter] public List<string> Color { get; set; }

        [CascadingParameter]
        public ControlComponent ControlComponent { get; set; }

        DotNetObjectReference<PieChart> dotNetHelper;
        private IJSObjectReference module;
        private List<FilterValueDto> filterList;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The container id is built from the same UniqueId and PreviewUniqeId values that are
            // passed to createLinechart. Sequence numbers 0 to 5 and 6 to 9 do not overlap, so
            // each branch keeps stable numbers for rendering.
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
                return;
            }
            // Shown when prepareChartData found more points than SeriesCount allows.
            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "style", "display: flex; align-items: center; height: 100%; align-self: center;");
            builder.OpenElement(8, "span");
            builder.AddContent(9, (string)Loc["The data returned is too large to display."]);
            builder.CloseElement();
            builder.CloseElement();
        }

        public override async Task SetCurrentMode(int mode)
        {
            currentMode = mode;
            // Key of the option whose Value equals the new mode; null when no option matches or
            // there is no modes data.
            var currentModeKey = GetModesData()?.Options.FirstOrDefault(x => x.Value == currentMode)?.Key;
            modeCount = GetModesData()?.Options?.Count ?? 0;
            StateHasChanged();
            // The module and helper reference are created again on every mode change, just as in
            // SetChartData.
            module = await _js.InvokeAsync<IJSObjectReference>("import", "/_content/Stingray.Dashboard.Components/ChartJs/PieChart.js");
            dotNetHelper = DotNetObjectReference.Create(this);
            // Registers this instance under UniqueId so the page script can call back into
            // PointClickEvent.
            await _js.InvokeVoidAsync("DotNetHelper.setDotNetHelper", dotNetHelper, UniqueId.ToString());

            // If this marks the series as too large, data is empty and the script receives an
            // empty JSON array.
            prepareChartData();
            var dataJson = JsonConvert.SerializeObject(data);
            var componentConfigurationJson = ComponentDataDto.ComponentConfigurationAsJson;
            try
            {
                // Unlike SetChartData, this call passes the selected mode key. Script errors are
                // only written to the console.
                await module.InvokeVoidAsync("createLinechart", ComponentDataDto.ComponentConfigurationObject, dataJson, ComponentDataDto.Id.ToString(), UniqueId.ToString(), PreviewUniqeId, ComponentDataDto.Name, currentModeKey, ComponentDataDto.Colors, ComponentDataDto.FirstXAxisLabel, ComponentDataDto.SecondXAxisLabel, ComponentDataDto.YAxisLabel, ComponentDataDto.Title, ComponentDataDto.Subtitle);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
        }

        private void prepareChartData()
        {
            if (currentMode < 0)
                return;

			// Example: mode 0 gives value column 1 and name column 2; mode 2 gives columns 3 and
			// 4.
			int firstSelectedIndex = this.currentMode + 1, secondSelectedIndex = this.currentMode + 2;

            try
            {
                // A null ComponentQuery yields an empty list through the trailing null-coalescing
                // operator.
                data = ComponentDataDto?.ComponentQuery?
                    .Where(x => (x[0] != null) && (x[1] != null)) // Filter out rows where the first or second element is null
                    .Select(x =>
                    {
                        //while the componenet is connected to global query the output of this condition will be NewPie 
                        //This is the result of sql query of global connection that include case when new pie include it is result in this case we will take the  dataset of the new pie
                        if (x[0].ToString() == "NewPie")
                        {
                            // NewPie rows take the name from column 1 and the value from column
                            // currentMode + 2, so mode 1 reads column 3. If TryParse fails, the
                            // value stays 0.
                            Console.Write("in new pie");
                            SeriesPoint point = new SeriesPoint();
                            point.Name = x[1].ToString();
                            double value = 0;
                            double.TryParse(Convert.ToString(x[currentMode + 2], CultureInfo.InvariantCulture), CultureInfo.InvariantCulture, out value);
                            point.Y = value;
                            point.X = x[1].ToString();
                            point.rowNo = x[1].ToString();
                            if (ComponentDataDto.ComponentConfiguration.colorindex != null)
                            {
                                // The colour column is colorindex + 2 × option count − 2. For
                                // example, colorindex 4 with 3 options reads column 8.
                                point.Color = x[ComponentDataDto.ComponentConfiguration.colorindex.Value + GetModesData().Options.Count * 2 - 2 /* not include the id and name */].ToString();
                            }
                            return point;
                        }
                        //condition to check if the pie is empty indexed 
                        else if (x.Length == 2 && modeCount == 0)
                        {
                            // Two-column rows with no modes take the name from column 0 and the
                            // value from column 1. double.Parse throws on a non-numeric value, and
                            // the catch below then empties the whole list.
                            SeriesPoint point = new SeriesPoint();
                            point.Name = x[0].ToString();
                            point.Y = double.Parse(Convert.ToString(x[1], CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                            point.X = x[0].ToString();
                            point.rowNo = x[0].ToString();
                            if (ComponentDataDto.ComponentConfiguration.colorindex != null)
                            {
                                point.Color = x[ComponentDataDto.ComponentConfiguration.colorindex.Value + GetModesData().Options.Count * 2 - 2 /* not include the id and name */].ToString();
                            }
                            return point;
                        }
                        else if (x.Length < modeCount * 2 + 2 && x.Length != modeCount + 1) /*This section is intended for handling legacy queries that use SELECT * in their query*/
                        {
                            SeriesPoint point = new SeriesPoint();
                            point.Name = x[0].ToString();
                            point.Y = double.Parse(Convert.ToString(x[currentMode + 2], CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                            point.X = x[0].ToString();
                            point.rowNo = x[0].ToString();
                            if (ComponentDataDto.ComponentConfiguration.colorindex != null)
                            {
                                point.Color = x[ComponentDataDto.ComponentConfiguration.colorindex.Value + GetModesData().Options.Count * 2 - 2 /* not include the id and name */].ToString();
                            }
                            return point;
                        }

                        else
                        {
                            // Default layout: the name comes from secondSelectedIndex and the
                            // value from firstSelectedIndex, while rowNo keeps column 0.
                            SeriesPoint point = new SeriesPoint();
                            point.Name = x[secondSelectedIndex].ToString();
                            point.Y = double.Parse(Convert.ToString(x[firstSelectedIndex], CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                            point.X = x[secondSelectedIndex].ToString();
                            point.rowNo = x[0].ToString();
                            if (ComponentDataDto.ComponentConfiguration.colorindex != null)
                            {
                                point.Color = x[ComponentDataDto.ComponentConfiguration.colorindex.Value + GetModesData().Options.Count * 2 - 2 /* not include the id and name */].ToString();
                            }
                            return point;
                        }
                    })?.ToList() ?? new List<SeriesPoint>();
	
			}
            catch (Exception ex)
            {
                // Any failure while mapping a row, such as a parse error or a bad index, drops
                // every point rather than only the faulty row.
                data = new List<SeriesPoint>();
                Console.WriteLine(ex);
            }



            // SeriesCount is read from configuration on every call and is parsed outside the try
            // block. For example, with a limit of 50, 50 points are drawn and 51 points switch the
            // view to the message.
            if (data != null && data.Count <= int.Parse(_config["SeriesCount"]))
			    validSeriesCount = true;
		    else
            {
			    data = new List<SeriesPoint>();
                validSeriesCount = false;
            }
            StateHasChanged();
        }


        /// <summary>
        /// Exposed to the script under this name, but the body is empty.
        /// </summary>
        [JSInvokable("ViewChartTable")]
		public async Task ViewChartTable(string ComponentTableId)
        { }

        [JSInvokable("PointClickEvent")]
        public async Task PointClickEvent(int index, string seriesName, double x, double y)
        {
			// Clicks only do something when a context menu handler has been assigned.
			if (ShowContextMenu != null)
			{
                // The index from the script is used against the rows prepareChartData keeps, those
                // whose first and second cells are set. Column 1 of that row becomes the key passed
                // to the context menu.
                var row = ComponentDataDto.ComponentQuery.Where(x => (x[0] != null) && (x[1] != null)).ToList()[index];
                // An index beyond the filtered rows throws ArgumentOutOfRangeException from the
                // list indexer.
                string rowKey = row[1].ToString();
                // The x and y values from the script are passed on unchanged along with the row
                // key.
                ShowContextMenu(x, y, rowKey);
            }
        }

        public override async Task SetChartData(ComponentDataDtoUI data, List<FilterValueDto> FilterList = null)
        {
            // The mode count is taken here, and prepareChartData uses it for the row-layout
            // checks.
            modeCount = GetModesData()?.Options?.Count ?? 0;
            ComponentDataDto = data;
            filterList = FilterList;
            StateHasChanged();
            module = await _js.InvokeAsync<IJSObjectReference>("import", "/_content/Stingray.Dashboard.Components/ChartJs/PieChart.js");
            dotNetHelper = DotNetObjectReference.Create(this);
            await _js.InvokeVoidAsync("DotNetHelper.setDotNetHelper", dotNetHelper, UniqueId.ToString());
            ComponentDataDto = data;
            prepareChartData();
            var dataJson = JsonConvert.SerializeObject(this.data);
            var componentConfigurationJson = data.ComponentConfigurationAsJson;
            try
            {
                // The mode key is null here, and the configuration object comes from the argument
                // rather than the stored field.
                await module.InvokeVoidAsync("createLinechart", data.ComponentConfigurationObject, dataJson, ComponentDataDto.Id.ToString(), UniqueId.ToString(), PreviewUniqeId, ComponentDataDto.Name, null, ComponentDataDto.Colors, ComponentDataDto.FirstXAxisLabel, ComponentDataDto.SecondXAxisLabel, ComponentDataDto.YAxisLabel, ComponentDataDto.Title, ComponentDataDto.Subtitle);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
        }
    }
}
