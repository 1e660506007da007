/*
 * Abstract base for dashboard controls bound to a ComponentDataDto parameter, which subclasses
 * fill from a filter list and switch between display modes; IsVisible starts true.
 */
using Dashboard.Dto.DataRequest;
using Dashboard.Dto.Filters;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Dashboard.UiComponents.Components.BaseComponents
{
    public abstract class ControlComponentBase : ComponentBase
    {
        [Parameter]
        public ComponentDataDto Component { get; set; }

        public bool IsVisible { get; set; } = true;

        public abstract Task LoadData(List<FilterValueDto> FilterList);

        public abstract Task SetCurrentMode(int mode);

        /// <summary>
        /// A subclass that does not override this shows only a heading with the class name.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "h3");
            __builder.AddContent(1, "ControlComponentBase");
            __builder.CloseElement();
        }
    }
}
