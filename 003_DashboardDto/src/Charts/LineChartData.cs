using Newtonsoft.Json;

namespace Dashboard.Dto.Charts
{
    /// <summary>
    /// Line chart payload: category labels plus a series list that starts empty, keyed categories
    /// and series.
    /// </summary>
    public class LineChartData
    {
        [JsonProperty("categories")]
        public string[] Categories { get; set; }

        [JsonProperty("series")]
        public List<LineSeries> ChartSeries { get; set; } = new List<LineSeries>();
    }
}
