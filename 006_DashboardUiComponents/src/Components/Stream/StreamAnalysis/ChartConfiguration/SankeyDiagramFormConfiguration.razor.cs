/*
 * Binds a Sankey diagram settings form to the analysis settings of the enclosing stream analysis
 * chart, which it receives as a cascading value, and holds a localizer and two enum option lists.
 */
using global::System;
using global::System.Collections.Generic;
using global::System.Linq;
using global::System.Net.Http;
using global::System.Text;
using global::Microsoft.AspNetCore.Components;
using global::Microsoft.AspNetCore.Components.Forms;
using global::Microsoft.AspNetCore.Components.Rendering;
using global::Microsoft.AspNetCore.Components.Web;
using global::Microsoft.Extensions.DependencyInjection;
using global::Microsoft.Extensions.Localization;
using global::System.Threading.Tasks;
using global::Dashboard.Dto.Enums;
using global::Dashboard.Dto.Localization;
using global::Dashboard.UiComponents.Helpers;

namespace Dashboard.UiComponents.Components.Stream.StreamAnalysis.ChartConfiguration
{
    public partial class SankeyDiagramFormConfiguration : ComponentBase
    {
        /// <summary>
        /// Supplied by an enclosing chart component; Y_AxisChanged reads it directly.
        /// </summary>
        [CascadingParameter]
        private StreamAnalysisChartComponent Parent { get; set; }
        private void Y_AxisChanged(Guid? args)
        {
            Parent.analysisComponent.YAxisId = args;
            // Resets the measure calculation on every Y axis change, so a calculation chosen for
            // the previous axis does not carry over.
            Parent.analysisComponent.MeasureCalculation = default;
        }
        [Inject]
        private IStringLocalizer<DashboardResource> Loc { get; set; }
        /// <summary>
        /// Each entry pairs an enum value with the string EnumHelper returns for it.
        /// </summary>
        List<(DateGroupingEnumDto, string)> dateGrouping = EnumHelper.GetEnumList<DateGroupingEnumDto>();
        List<(TopOptionModeEnumDto, string)> TopOptionModes = EnumHelper.GetEnumList<TopOptionModeEnumDto>();
    }
}
