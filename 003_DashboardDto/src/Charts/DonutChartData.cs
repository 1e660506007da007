/*
 * Donut chart payload, serialized as categories and series; the series list starts empty.
 */
using Newtonsoft.Json;

namespace Dashboard.Dto.Charts
{
    public class DonutChartData
    {
        [JsonProperty("categories")]
        public string[] Categories { get; set; }

        [JsonProperty("series")]
        public List<DonutSeries> ChartSeries { get; set; } = new List<DonutSeries>();
    }
}
