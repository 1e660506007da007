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
    public abstract class StreamBaseFilter : ComponentBase, IDisposable
    {
        public abstract FilterValueDto GetFilterValue();

        /// <summary>
        /// Set once the renderer has removed this filter, so a parent holding it can drop it.
        /// </summary>
        public bool IsDisposed { get; private set; }

        public void Dispose() => IsDisposed = true;

        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
        }
    }
}
