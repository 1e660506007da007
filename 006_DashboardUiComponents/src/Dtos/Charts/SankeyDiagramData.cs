/*
 * JSON shape for a Sankey diagram: categories with an id and a color, plus series entries from one
 * id to another with a y weight.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Dashboard.UiComponents.Dtos.Charts;

public class SankeyDiagramData
{
    [JsonProperty("categories", Required = Required.Default)]
    public List<SankeyDiagramCategories> Categories { get; set; }


    [JsonProperty("series", Required = Required.Default)]
    public List<SankeyDiagramSeries> ChartSeries { get; set; }
}

public class SankeyDiagramSeries
{
    /// <summary>
    /// From and To are public fields; JsonProperty writes them as lowercase from and to.
    /// </summary>
    [JsonProperty("from", Required = Required.Default)]
    public string From;

    [JsonProperty("to", Required = Required.Default)]
    public string To;


    /// <summary>
    /// A double, so fractional weights are kept.
    /// </summary>
    [JsonProperty("y", Required = Required.Default)]
    public double Y { get; set; }
}

public class SankeyDiagramCategories
{
    [JsonProperty("color", Required = Required.Default)]
    public string Color;
    [JsonProperty("id", Required = Required.Default)]
    public string Id { get; set; }
}
