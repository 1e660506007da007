using Newtonsoft.Json;

namespace Dashboard.Dto.Charts
{
    /// <summary>
    /// Single chart point with a name, y value, x label and color. The public field rowNo has no
    /// JsonProperty, so it serializes under that name.
    /// </summary>
    public class SeriesPoint
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("y")]
        public double Y { get; set; }

        [JsonProperty("x")]
        public string X { get; set; }

        [JsonProperty("color")]
        public string Color { get; set; }
        public string rowNo;

    }
}
