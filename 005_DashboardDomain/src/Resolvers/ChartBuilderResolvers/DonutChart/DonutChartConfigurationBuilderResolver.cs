/*
 * Returns a fixed JSON template for a donut chart drawn as two concentric pie series, and every
 * call returns the same literal.
 */
using Dashboard.Domain.Interfaces.Resolvers;

namespace Dashboard.Domain.Resolvers.ChartBuilderResolvers.DonutChart
{
    public class DonutChartConfigurationBuilderResolver : IChartConfigurationBuilder
    {
        public string GenerateConfiguration()
        {
            // The inner Level series uses 75% of the size, with white labels placed inside at -50%
            // distance. The outer Sub-Level series spans 100% with a 75% inner size, forming a
            // ring around the inner series, and labels only points whose y is above 1. Both data
            // arrays are null. The responsive rule leaves the first series as an empty object. For
            // the series with id versions, it moves labels to distance 10, formats them from
            // point.custom.version and shows them only above 2 percent. The tooltip prints the
            // percentage to one decimal and the raw y count. The export item matches the column
            // chart's.
            return @"{
    ""chart"": {
        ""type"": ""pie""
    },
    ""title"": {
        ""text"": """"
    },
    ""subtitle"": {
        ""text"": """"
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
            ""shadow"": false,
            ""center"": [""50%"", ""50%""]
        }
    },
    ""series"": [{
        ""name"": ""Level"",
        ""data"": null,
        ""size"": ""75%"",
        ""dataLabels"": {
            ""color"": ""#ffffff"",
            ""distance"": ""-50%""
        }},{
        ""name"": ""Sub-Level"",
        ""data"": null,
        ""size"": ""100%"",
        ""innerSize"": ""75%"",
        ""dataLabels"": {
            ""format"": ""<b>{point.name}:</b> <span style='opacity: 0.5'>{y}</span>"",
            ""filter"": {
                ""property"": ""y"",
                ""operator"": "">"",
                ""value"": 1
            },
            ""style"": {
                ""fontWeight"": ""normal""
            }
        },
        ""id"": ""versions""}
    ],
    ""responsive"": {
        ""rules"": [{
            ""chartOptions"": {
                ""series"": [{
                }, {
                    ""id"": ""versions"",
                    ""dataLabels"": {
                        ""distance"": 10,
                        ""format"": ""{point.custom.version}"",
                        ""filter"": {
                            ""property"": ""percentage"",
                            ""operator"": "">"",
                            ""value"": 2
                        }
                    }
                }]
            }
        }]
    }
}";
        }
    }
}
