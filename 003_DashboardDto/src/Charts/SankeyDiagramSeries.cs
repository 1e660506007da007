using Newtonsoft.Json;

namespace Dashboard.Dto.Charts
{
    /// <summary>
    /// One Sankey link between two strings, weighted by y; the public fields From and To serialize
    /// too.
    /// </summary>
    public class SankeyDiagramSeries
    {
       
        [JsonProperty("from")]
        public string From;

       
        [JsonProperty("to")]
        public string To;

        
        [JsonProperty("y")]
        public double Y { get; set; }
       
    }
}
