using Newtonsoft.Json;

namespace Dashboard.Dto.Charts
{
    /// <summary>
    /// One bubble: a name and a numeric value, serialized as name and value.
    /// </summary>
    public class SplitPackedBubbleChartSeriesData
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("value")]
        public double value { get; set; }
    }
}
