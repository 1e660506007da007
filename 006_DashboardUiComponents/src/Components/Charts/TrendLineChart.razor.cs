/*
 * Renders a figure holding a div whose id is "container-" plus the component's Id, and
 * SetChartData then has a JavaScript module draw a line chart into that div from the configuration
 * and raw query rows. SetCurrentMode stores a mode and turns the same rows into date/number points
 * in TrendChartData. SetChartData must run first, because PrepareData reads
 * ComponentDataDto.ComponentQuery.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Dashboard.Dto.Charts;
using Blazored.LocalStorage;
using Dashboard.UiComponents.Components.BaseComponents;
using Microsoft.JSInterop;
using Dashboard.Dto.Filters;

namespace Dashboard.UiComponents.Components.Charts
{
    public partial class TrendLineChart : ChartBase
    {
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "figure");
            __builder.AddAttribute(1, "class", "highcharts-figure");
            __builder.AddAttribute(2, "style", "height: 100%");
            __builder.OpenElement(3, "div");
            Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder2 = __builder;
            int __seq = 4;
            string __field = "id";
            // This id is how the drawing script finds its target div; with no data the id is just
            // "container-".
            __builder2.AddAttribute(__seq, __field, (string?)("container-" + ComponentDataDto?.Id));
            __builder.AddAttribute(5, "class", "h-100 d3-chart");
            __builder.CloseElement();
            __builder.CloseElement();
        }
        [Microsoft.AspNetCore.Components.Inject]
        private IJSRuntime _js { get; set; }
        public bool IsIndexed { get; set; } = true;

        private DotNetObjectReference<TrendLineChart> dotNetHelper;
        private IJSObjectReference module;
        private ComponentDataDtoUI ComponentDataDto { get; set; }
        public int ChartType { get; set; }
        private int CurrentMode { get; set; }
        public ComponentDataDtoUI componentDataDto { get; set; }
        private List<TrendLineChartData> TrendChartData { get; set; } = new List<TrendLineChartData>();

        private void PrepareData()
        {
            // Each row needs a date in its first cell and a number in its second, and a cell that
            // does not parse throws. A second cell of 3.5 becomes "3.5" under the invariant
            // culture and parses back to 3.5 whatever the current culture is.
            TrendChartData = ComponentDataDto.ComponentQuery
                .Select(c => new TrendLineChartData
                {
                    XValue = DateTime.Parse(c[0].ToString()),
                    YValue = double.Parse(Convert.ToString(c[1], CultureInfo.InvariantCulture), CultureInfo.InvariantCulture)
                }).ToList();
            StateHasChanged();
        }

        public override async Task SetChartData(ComponentDataDtoUI data, List<FilterValueDto> FilterList = null)
        {
            ComponentDataDto = data;
            StateHasChanged();
            // The module import and helper creation happen before the null check, so they run even
            // when data is null.
            module = await _js.InvokeAsync<IJSObjectReference>("import", "/_content/Stingray.Dashboard.Components/ChartJs/Trend.js");
            dotNetHelper = DotNetObjectReference.Create(this);
            if (ComponentDataDto == null) return;
            // Registers this instance under its Id string so script callbacks can reach it.
            await _js.InvokeVoidAsync("DotNetHelper.setDotNetHelper", dotNetHelper, ComponentDataDto.Id.ToString());
            ComponentDataDto = data;

            try
            {
                await module.InvokeVoidAsync("createLinechart", data.ComponentConfigurationObject, data.ComponentQuery, ComponentDataDto.Id.ToString(), ComponentDataDto.Id.ToString());
            }
            catch (Exception exc)
            {
                Console.WriteLine(exc);
            }
            StateHasChanged();
        }

        public override Task SetCurrentMode(int mode)
        {
            CurrentMode = mode;
            // InvokeAsync runs PrepareData on the component's dispatcher, where its
            // StateHasChanged call is allowed.
            return InvokeAsync(PrepareData);
        }
    }
}
