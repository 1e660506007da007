/*
 * Abstract base that renders nothing itself; subclasses expose their current filters as a JSON
 * string through GetFilterJson.
 */
using Dashboard.Dto.Controls;
using Dashboard.Dto.Enums;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Dashboard.UiComponents.Components.BaseComponents
{
    public abstract class SavedFilterParentBase : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
        }

        public abstract string GetFilterJson();
    }
}
