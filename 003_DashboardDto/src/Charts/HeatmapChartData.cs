using Newtonsoft.Json;

namespace Dashboard.Dto.Charts
{
    /// <summary>
    /// Heatmap payload: a list of named series, serialized under the key series.
    /// </summary>
    public class HeatmapChartData
    {
        [JsonProperty("series")]
        public List<HeatmapChartSeries> ChartSeries { get; set; }
    }
}
