/*
 * Returns fixed Highcharts options text for a map heatmap: an empty title, map navigation buttons
 * aligned to the bottom, a color axis starting at zero, and series left null.
 */
using Dashboard.Domain.Interfaces.Resolvers;

namespace Dashboard.Domain.Resolvers.ChartBuilderResolvers.HeatmapChart
{
    public class HeatmapChartConfigurationBuilderResolver : IChartConfigurationBuilder
    {
        #region Constructor
        #endregion

        #region Methods

        public string GenerateConfiguration()
        {
            return @"{
    chart: {
      
    },
    
    ""title"": {
    ""text"": """"
       },
    
    subtitle: {
        text: 'Source map: <a href=""https://code.highcharts.com/mapdata/custom/world.topo.json"">World, medium resolution</a>'
    },
    
    mapNavigation: {
        enabled: true,
        buttonOptions: {
            verticalAlign: 'bottom'
        }
    },
    
    colorAxis: {
        min: 0
    },
    ""series"": null
}";
        }

        #endregion
    }
}
