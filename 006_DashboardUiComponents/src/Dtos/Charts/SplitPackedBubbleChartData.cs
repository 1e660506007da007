/*
 * JSON shape for a split packed bubble chart: categories plus named, colored series, each holding
 * named bubbles that have a numeric value.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Dashboard.UiComponents.Dtos.Charts;

public class SplitPackedBubbleChartData
{
    [JsonProperty("categories", Required = Required.Default)]
    public List<string> Categories { get; set; }
    [JsonProperty("series", Required = Required.Default)]
    public List<SplitPackedBubbleChartSeries> ChartSeries { get; set; }
}

public class SplitPackedBubbleChartSeries
{
    [JsonProperty("name", Required = Required.Default)]
    public string Name { get; set; }
    /// <summary>
    /// The color and data fields have no JsonProperty attribute and keep their own names; data
    /// starts empty.
    /// </summary>
    public string color;
    public List<SplitPackedBubbleChartSeriesData> data = new List<SplitPackedBubbleChartSeriesData>();
}

public class SplitPackedBubbleChartSeriesData
{
    [JsonProperty("name", Required = Required.Default)]
    public string Name { get; set; }
    [JsonProperty("value", Required = Required.Default)]
    public double value { get; set; }
}
