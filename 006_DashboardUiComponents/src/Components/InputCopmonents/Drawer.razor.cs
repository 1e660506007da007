/*
 * Renders a side drawer whose panel is always in the markup and is shown or hidden only through
 * CSS classes, with a clickable overlay added while it is visible. Opening calls the script
 * function ShowPageOverFlow with false, and closing calls it with true. Clicking the overlay
 * closes the drawer, reports false through VisibleChanged and re-renders, so a two-way bound
 * parent stays in step.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using System;
using System.Threading.Tasks;

namespace Dashboard.UiComponents.Components.InputCopmonents
{
    public class Drawer : ComponentBase
    {
        private const string ScopeId = "b-dnudjlg7mc";

        [Inject] private IJSRuntime _js { get; set; }

        [Parameter]
        public string Width { get; set; } = "35%";

        [Parameter]
        public bool IsRtl { get; set; } = System.Threading.Thread.CurrentThread.CurrentCulture.TwoLetterISOLanguageName == "ar";

        private bool visible = false;
        [Parameter]
        public bool Visible
        {
            get
            {
                return visible;
            }
            set
            {
                SetterAction(value);
            }
        }
        [Parameter]
        public RenderFragment? ChildContent { get; set; }

        [Parameter]
        public EventCallback<bool> VisibleChanged { get; set; }

        bool IsFirstRender = true;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (Visible)
            {
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", "drawer-custom-overlay");
                builder.AddAttribute(2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, CloseDrawer));
                // Each element gets the valueless ScopeId attribute so that scoped style rules
                // keyed on it apply.
                builder.AddAttribute(3, ScopeId);
                builder.CloseElement();
            }

            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "drawer-custom " + GetClasses());
            builder.AddAttribute(6, "style", "width:" + Width + "; max-width:550px;");
            builder.AddAttribute(7, ScopeId);

            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", "drawer-custom-content");
            builder.AddAttribute(10, ScopeId);
            if (ChildContent != null)
            {
                builder.AddContent(11, ChildContent);
            }
            builder.CloseElement();

            builder.CloseElement();
        }

        private async Task CloseDrawer()
        {
            // Writes the field rather than Visible, so SetterAction is skipped and the script call
            // is made here; when the parent passes false back, the setter finds no change and
            // returns early.
            visible = false;
            _js.InvokeVoidAsync("ShowPageOverFlow", true);
            await VisibleChanged.InvokeAsync(false);
            StateHasChanged();
        }

        private string GetClasses()
        {
            string classes = string.Empty;
            // Example: visible with IsRtl true yields "show-drawer-custom-rtl drawer-custom-rtl ";
            // hidden with IsRtl false yields "drawer-custom-hidden drawer-custom-ltr ".
            if (!visible)
            {
                classes += "drawer-custom-hidden ";
            }
            else
            {
                classes += IsRtl ? "show-drawer-custom-rtl " : "show-drawer-custom-ltr ";
            }
            classes += IsRtl ? "drawer-custom-rtl " : "drawer-custom-ltr ";

            return classes;
        }
        private void SetterAction(bool value)
        {
            // Receiving the same value, as on a parent re-render, does nothing, so repeated
            // parameter sets do not repeat the script call.
            if (visible == value)
                return;

            visible = value;
            if (visible)
            {
                _js.InvokeVoidAsync("ShowPageOverFlow", false);
                return;
            }
            _js.InvokeVoidAsync("ShowPageOverFlow", true);

        }

    }
}
