/*
 * Abstract base for filter components: a host can read a filter's current value, restore a saved
 * one, load its option data and clear it, while FilterId, ControlId and the cascaded control
 * configuration identify which filter it is.
 */
using Dashboard.Dto.Controls;
using Dashboard.Dto.Filters;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using System.Threading.Tasks;

namespace Dashboard.UiComponents.Components.BaseComponents
{
    public abstract class BaseFilter : ComponentBase
    {
        [Parameter]
        public string FilterId { get; set; }
        [Parameter]
        public string ControlId { get; set; }
        [CascadingParameter]
        public ControlConfigurationDto ControlConfig { get; set; }

        public abstract FilterValueDto GetFilterValue();

        public abstract void SetSavedFilter(FilterValueDto filter);

        public abstract Task LoadFilterData(GetFilterDtoUI filterDtoUI);

        public abstract void ClearFilterValue();

        /// <summary>
        /// Renders nothing itself; subclasses supply the markup.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
        }
    }
}
