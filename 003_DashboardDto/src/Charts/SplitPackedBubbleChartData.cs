/*
 * Split packed bubble payload: category names plus bubble series, keyed categories and series.
 */
using Newtonsoft.Json;

namespace Dashboard.Dto.Charts
{
    public class SplitPackedBubbleChartData
    {
        [JsonProperty("categories")]
        public List<string> Categories { get; set; }

        [JsonProperty("series")]
        public List<SplitPackedBubbleChartSeries> ChartSeries { get; set; }

    }
}
