/*
 * One chart point with a name, an x label, a y value and a color, serialized by Newtonsoft.
 */
using Newtonsoft.Json;

namespace Dashboard.UiComponents.Dtos.Charts;

public class SeriesPoint
{
    /// <summary>
    /// With no JsonProperty attribute, this field is written under its own name, rowNo.
    /// </summary>
    public string rowNo;

    [JsonProperty("name", Required = Required.Default)]
    public string Name { get; set; }
    [JsonProperty("y", Required = Required.Default)]
    public double Y { get; set; }
    [JsonProperty("x", Required = Required.Default)]
    public string X { get; set; }
    [JsonProperty("color", Required = Required.Default)]
    public string Color { get; set; }
}
