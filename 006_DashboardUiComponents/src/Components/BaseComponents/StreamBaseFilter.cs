using Dashboard.Dto.Controls;
using Dashboard.Dto.Filters;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;

namespace Dashboard.UiComponents.Components.BaseComponents
{
    /// <summary>
    /// Filter contract that exposes only the current value. This base renders nothing itself.
    /// </summary>
    public abstract class StreamBaseFilter : ComponentBase
    {
        public abstract FilterValueDto GetFilterValue();

        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
        }
    }
}
