/*
 * Newtonsoft JSON shape for a donut chart with drill-down: categories plus series entries, each
 * carrying a color, a y value and a nested drill-down with a name, categories and data.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Dashboard.UiComponents.Dtos.Charts;

public class DonutChartData
{
    /// <summary>
    /// Required.Default lets the property be absent or null when deserializing.
    /// </summary>
    [JsonProperty("categories", Required = Required.Default)]
    public string[] Categories { get; set; }


    [JsonProperty("series", Required = Required.Default)]
    public List<DonutSeries> ChartSeries { get; set; } = new List<DonutSeries>();
}

public class DonutSeries
{
    [JsonProperty("color", Required = Required.Default)]
    public string color;
    [JsonProperty("y", Required = Required.Default)]
    public double Y { get; set; }
    [JsonProperty("drilldown", Required = Required.Default)]
    public DrilldownDonutSeries drilldown = new DrilldownDonutSeries();
}

public class DrilldownDonutSeries
{
    [JsonProperty("name", Required = Required.Default)]
    public string Name { get; set; }
    [JsonProperty("categories", Required = Required.Default)]
    public string[] Categories { get; set; }
    [JsonProperty("data", Required = Required.Default)]
    public double[] Data { get; set; }
 
}
