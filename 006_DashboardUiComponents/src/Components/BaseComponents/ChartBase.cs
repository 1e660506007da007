using Dashboard.Dto.Charts;
using Dashboard.Dto.Controls;
using Dashboard.Dto.Filters;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.QueryBuilder;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Dashboard.UiComponents.Components.BaseComponents
{
    /// <summary>
    /// Common contract for dashboard charts. Data and mode changes are pushed in through
    /// SetChartData and SetCurrentMode. This base renders nothing itself.
    /// </summary>
    public abstract class ChartBase : ComponentBase
    {
        /// <summary>
        /// Gets or sets the unique identifier.
        /// </summary>
        /// <value>
        /// The unique identifier.
        /// </value>
        public Guid UniqueId { get; set; } = Guid.NewGuid();

        [CascadingParameter]
        /// <summary>
        /// Gets or sets the control configuration.
        /// </summary>
        /// <value>
        /// The control configuration.
        /// </value>
        protected ControlConfigurationDto ControlConfig { get; set; }

        [CascadingParameter]
        protected ControlConfigurationSwitchDto Modes { get; set; }

        [Parameter]
        /// <summary>
        /// Gets or sets the Switch of the control if the control is configured to use one.
        /// </summary>
        /// <value>
        /// The switch.
        /// </value>
        public ControlConfigurationSwitchDto Switch { get; set; }

        /// <summary>
        /// Defaults to empty, so element ids get no suffix outside a preview.
        /// </summary>
        [CascadingParameter(Name = "PreviewUniqeId")]
        /// <summary>
        /// Gets or sets the unique preview identifier.
        /// </summary>
        /// <value>
        /// The unique preview identifier.
        /// </value>
        protected string PreviewUniqeId { get; set; } = string.Empty;

        /// <summary>
        /// Sets the current mode.
        /// </summary>
        /// <param name="mode">The index of the switch's option.</param>
        public abstract Task SetCurrentMode(int mode);

        /// <summary>
        /// Sets the chart data.
        /// </summary>
        /// <param name="data">The chart data.</param>
        /// <param name="filterList">The filter list.</param>
        public abstract Task SetChartData(ComponentDataDtoUI data, List<FilterValueDto> filterList = null);

        /// <summary>
        /// Gets a range of available modes.
        /// </summary>
        public ControlConfigurationSwitchDto GetModesData()
        {
            // Cascaded Modes take precedence. If both Modes and ControlConfig are null, this
            // throws.
            if (Modes != null)
                return Modes;
            else
                return ControlConfig.Switch;
        }

        /// <summary>
        /// Arguments are x, y and the page name. It is null when no ancestor cascades it, so
        /// callers check it first.
        /// </summary>
        [CascadingParameter]
        protected Action<double, double, string> ShowContextMenu { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
        }

    }
}
