/*
 * Returns a fixed JSON template for a combined column-and-line chart. It has xy zoom, one x axis
 * with null categories, two y axes with the first drawn on the opposite side, a shared tooltip,
 * null series and defaultMode set to true.
 */
using Dashboard.Domain.Interfaces.Resolvers;

namespace Dashboard.Domain.Resolvers.ChartBuilderResolvers.ColumnWithLineChart
{
    public class ColumnWithLineChartConfigurationBuilderResolver : IChartConfigurationBuilder
    {
        public string GenerateConfiguration()
        {
            return @"{
	""chart"": {
		""zoomType"": ""xy""
	},
	""title"": {
        ""text"": """"
    },
    ""subtitle"": {
        ""text"": """"
    },
	""xAxis"": [
		{
			""categories"": null,
			""crosshair"": true
		}
	],
	""yAxis"": [
		{
			""title"": {
				""text"": """"
			},
			""labels"": {
				""format"": ""{value}""
			},
			""opposite"": true
		},
		{
			""labels"": {
				""format"": ""{value}""
			},
			""title"": {
				""text"": """"
			}
		}
	],
	""tooltip"": {
		""shared"": true
	},
	""series"": null,
	""defaultMode"": true
}";
        }
    }
}
