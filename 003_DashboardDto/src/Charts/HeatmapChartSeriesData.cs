using Newtonsoft.Json;

namespace Dashboard.Dto.Charts
{
    /// <summary>
    /// One heatmap cell: a code string and an integer value, keyed in lowercase.
    /// </summary>
    public class HeatmapChartSeriesData
    {
        [JsonProperty("code")]
        public string code { get; set; }

        [JsonProperty("value")]
        public int value { get; set; }
    }
}
