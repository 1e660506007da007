using Newtonsoft.Json;

namespace Dashboard.Dto.Charts
{
    /// <summary>
    /// Named heatmap series; data has no JsonProperty, so it uses its member name.
    /// </summary>
    public class HeatmapChartSeries
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        public List<HeatmapChartSeriesData> data { get; set; }
    }
}
