/*
 * Nested donut drilldown: a name with category labels and numeric data, keyed in lowercase.
 */
using Newtonsoft.Json;

namespace Dashboard.Dto.Charts
{
    public class DrilldownDonutSeries
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("categories")]
        public string[] Categories { get; set; }

        [JsonProperty("data")]
        public double[] Data { get; set; }
    }
}
