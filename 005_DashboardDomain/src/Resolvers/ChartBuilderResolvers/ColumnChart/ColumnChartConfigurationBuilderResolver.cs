/*
 * Supplies a fixed JSON template for a column chart, and every call returns the same literal.
 */
using Dashboard.Domain.Interfaces.Resolvers;

namespace Dashboard.Domain.Resolvers.ChartBuilderResolvers.ColumnChart
{
    public class ColumnChartConfigurationBuilderResolver : IChartConfigurationBuilder
    {
        public string GenerateConfiguration()
        {
            // Categories and series are null and every title is empty. In the verbatim string a
            // doubled quote becomes one quote, so \"" produces the JSON escape \" inside the HTML
            // attribute values. The tooltip prints each point's y to one decimal followed by " mm"
            // in an HTML table. The export menu item's keys hold fragments of an HTML anchor, and
            // its onClick text names window.PieChartComponent's viewChartData.
            return @"{
	""chart"": {
		""type"": ""column""
	},
	""title"": {
        ""text"": """"
    },
    ""subtitle"": {
        ""text"": """"
    },
	""xAxis"": {
		""categories"": null,
		""crosshair"": true
	},
	""yAxis"": {
		""min"": 0,
		""title"": {
			""text"": """"
		}
	},
	""tooltip"": {
		""headerFormat"": ""<span style=\""font-size:10px\"">{point.key}</span><table>"",
		""pointFormat"": ""<tr><td style=\""color:{series.color};padding:0\"">{series.name}: </td><td style=\""padding:0\""><b>{point.y:.1f} mm</b></td></tr>"",
		""footerFormat"": ""</table>"",
		""shared"": true,
		""useHTML"": true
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
	""plotOptions"": {
		""column"": {
			""pointPadding"": 0.2,
			""borderWidth"": 0,
			""events"": {},
			""series"": {
				""cursor"": ""pointer""
			}
		}
	},
	""series"": null
}";
        }
    }
}
