/*
 * One donut slice with a color, a value y, and a drilldown object created empty rather than null.
 */
using Newtonsoft.Json;

namespace Dashboard.Dto.Charts
{
    public class DonutSeries
    {
        [JsonProperty("color")]
        public string color;

        [JsonProperty("y")]
        public double Y { get; set; }

        [JsonProperty("drilldown")]
        public DrilldownDonutSeries drilldown = new DrilldownDonutSeries();
    }
}
