/*
 * Sankey payload: a list of node categories and a list of links, serialized under the keys
 * categories and series.
 */
using Newtonsoft.Json;

namespace Dashboard.Dto.Charts
{
    public class SankeyDiagramData
    {
        /// <summary>
        /// Gets the categories.
        /// </summary>
        [JsonProperty("categories")]
        public List<SankeyDiagramCategories> Categories { get; set; }

       
        [JsonProperty("series")]
        public List<SankeyDiagramSeries> ChartSeries { get; set; }
    }
}
