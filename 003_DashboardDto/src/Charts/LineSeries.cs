using Newtonsoft.Json;

namespace Dashboard.Dto.Charts
{
    /// <summary>
    /// One line series. Name and type get explicit keys, while Series, color, data and rowno
    /// serialize under their member names; data and rowno start empty.
    /// </summary>
    public class LineSeries
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        public List<SeriesPoint> Series { get; set; }

        [JsonProperty("type")]
        public string ChartSeriesType { get; set; }
        public string color;
        public List<object> data = new List<object>();
        public List<object> rowno= new List<object>();
    }
}
