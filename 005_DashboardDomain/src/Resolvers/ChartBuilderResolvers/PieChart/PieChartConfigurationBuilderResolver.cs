/*
 * Returns fixed Highcharts pie options text with a single series whose data is left null, and with
 * a legend entry for each slice.
 */
using Dashboard.Domain.Interfaces.Resolvers;

namespace Dashboard.Domain.Resolvers.ChartBuilderResolvers.PieChart
{
    public class PieChartConfigurationBuilderResolver : IChartConfigurationBuilder
    {
        #region Constructor


        #endregion

        #region Methods


        public string GenerateConfiguration()
        {

            // The tooltip shows a slice's percentage to one decimal place and its raw y value.
            // Data labels have a format defined but are disabled. Slices can be selected under a
            // pointer cursor, and the legend margin and padding are zero.
            return @"{   
	""title"": {
        ""text"": """"
    },
    ""subtitle"": {
        ""text"": """"
    },
    ""legend"": {
        ""margin"": 0,
        ""padding"": 0
    },
    ""chart"": {
        ""plotBackgroundColor"": null,
        ""plotBorderWidth"": null,
        ""plotShadow"": false,
        ""type"": ""pie""
    },
    ""tooltip"": {
        ""pointFormat"": ""Percentage: <b>{point.percentage:.1f}%</b> Count: <b>{point.y}</b> ""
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
        ""pie"": {
            ""allowPointSelect"": true,
            ""cursor"": ""pointer"",
            ""dataLabels"": {
                ""enabled"": false,
                ""format"": ""<b>{point.name}</b>: {point.percentage:.1f} %"",
                ""useHTML"": true
            },
            ""events"": {},
            ""showInLegend"": true
        }
    },
    ""series"": [
        {
            ""data"": null,
            ""name"": """",
            ""CNT"": """"
        }
    ]
}";
        }


        #endregion
    }
}
