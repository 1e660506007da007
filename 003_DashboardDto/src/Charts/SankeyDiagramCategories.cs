using Newtonsoft.Json;

namespace Dashboard.Dto.Charts
{
    /// <summary>
    /// Sankey node with an id and a color; the public Color field is still serialized as color.
    /// </summary>
    public class SankeyDiagramCategories
    {
      
        [JsonProperty("id")]
        public string Id { get; set; }

        
        [JsonProperty("color")]
        public string Color;
    }
}
