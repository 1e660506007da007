/*
 * Newtonsoft JSON shape for a heatmap: named series whose points each carry a code and a value.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Dashboard.UiComponents.Dtos.Charts;

public class HeatmapChartData
{
    [JsonProperty("series", Required = Required.Default)]
    public List<HeatmapChartSeries> ChartSeries { get; set; }
}

public class HeatmapChartSeries
{
    [JsonProperty("name", Required = Required.Default)]
    public string Name { get; set; }
    /// <summary>
    /// With no JsonProperty attribute, this property is serialized under its own name, data.
    /// </summary>
    public List<HeatmapChartSeriesData> data { get; set; }
}

public class HeatmapChartSeriesData
{
    [JsonProperty("code", Required = Required.Default)]
    public string code { get; set; }
    /// <summary>
    /// An integer, unlike the double values used by the other chart point types.
    /// </summary>
    [JsonProperty("value", Required = Required.Default)]
    public int value { get; set; }
}
