/*
 * Returns fixed Highcharts Sankey options text with one sankey series whose points are read as
 * from, to and weight, and whose nodes and data are left null.
 */
using Dashboard.Domain.Interfaces.Resolvers;


namespace Dashboard.Domain.Resolvers.ChartBuilderResolvers.SankeyDiagram
{
    public class SankeyDiagramConfigurationBuilderResolver : IChartConfigurationBuilder
    {
        #region Constructor
        #endregion

        #region Methods

        public string GenerateConfiguration()
        {

            // Link tooltips show the source and target node names with the link weight, and node
            // tooltips show the node name with its summed weight, both to two decimal places.
            return @"{
   
    ""title"": {
        ""text"": """"
    },
    ""subtitle"": {
        ""text"": """"
    },
""tooltip"": {
    ""headerFormat"": null,
    ""pointFormat"":""{point.fromNode.name} → {point.toNode.name}: {point.weight:.2f} quads"",
    ""nodeFormat"": ""{point.name}: {point.sum:.2f} quads""
},
    ""exporting"": {
        ""buttons"": {
            ""contextButton"": {
                ""menuItems"": [
                    {
                        ""text"": """",
                        ""<a mat-raised-button color="": ""primary"",
                        ""onClick="": ""window.PieChartComponent.component.viewChartData({that})"",
                        "">View Chart Data </a>"": """"
                    }
                ]
            }
        }
    },
     ""series"": [{
    ""keys"": [""from"", ""to"", ""weight""],
    ""nodes"": null,
    ""data"": null,
    ""type"": ""sankey"",
    ""name"": ""Sankey diagram""
}]

}";
        }
        #endregion
    }
}
