/*
 * Newtonsoft JSON shape for line-type charts: shared categories and a list of series.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Dashboard.UiComponents.Dtos.Charts;

public class LineChartData
{
    [JsonProperty("categories", Required = Required.Default)]
    public string[] Categories { get; set; }


    [JsonProperty("series", Required = Required.Default)]
    public List<LineSeries> ChartSeries { get; set; } = new List<LineSeries>();
}

public class LineSeries
{
    [JsonProperty("name", Required = Required.Default)]
    public string Name { get; set; }

    /// <summary>
    /// These public fields have no JsonProperty attribute and keep their own names; data and rowno
    /// start as empty lists.
    /// </summary>
    public string color;
    public List<object> data = new List<object>();
    public List<object> rowno = new List<object>();
    /// <summary>
    /// Holds optional typed points and stays null until assigned.
    /// </summary>
    public List<SeriesPoint> Series { get; set; }

    [JsonProperty("type", Required = Required.Default)]
    public string ChartSeriesType { get; set; }
}
