using Newtonsoft.Json;

namespace Dashboard.Dto.Charts
{
    /// <summary>
    /// Named bubble group; data starts as an empty list, and color serializes under its member
    /// name.
    /// </summary>
    public class SplitPackedBubbleChartSeries
    {
        [JsonProperty("name")]
        public string Name { get; set; }

       
        public List<SplitPackedBubbleChartSeriesData> data = new List<SplitPackedBubbleChartSeriesData>();

        public string color;
    }
}
