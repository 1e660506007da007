/*
 * Returns fixed Highcharts packed-bubble options text, with series left null and each series laid
 * out as its own group.
 */
using Dashboard.Domain.Interfaces.Resolvers;

namespace Dashboard.Domain.Resolvers.ChartBuilderResolvers.SplitPackedBubbleChart
{
    public class SplitPackedBubbleChartConfigurationBuilderResolver : IChartConfigurationBuilder
    {
        #region Constructor
        #endregion

        #region Methods

        public string GenerateConfiguration() {

            // Bubble sizes scale from 50% to 100% over z values from 0 to 1000. With splitSeries
            // on, the bubbles of one series cluster together and can be dragged between series.
            // Data labels show the point name only for points whose y exceeds 250, and the tooltip
            // shows the point's name and value.
            return @"{
    ""chart"": {
        ""type"": ""packedbubble""
    },
	""title"": {
        ""text"": """"
    },
    ""subtitle"": {
        ""text"": """"
    },
    ""tooltip"": {
        ""headerFormat"": null,
        ""pointFormat"":""<b>{point.name}:</b> {point.value}"",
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
    plotOptions: {
        packedbubble: {
            minSize: '50%',
            maxSize: '100%',
            zMin: 0,
            zMax: 1000,
            layoutAlgorithm: {
                gravitationalConstant: 0.05,
                splitSeries: true,
                seriesInteraction: false,
                dragBetweenSeries: true,
                parentNodeLimit: true
            },
            dataLabels: {
                enabled: true,
                format: '{point.name}',
                filter: {
                    property: 'y',
                    operator: '>',
                    value: 250
                },
                style: {
                    color: 'black',
                    textOutline: 'none',
                    fontWeight: 'normal'
                }
            }
        }
    },
    ""series"": null
    }";
        }
        #endregion
    }
}
