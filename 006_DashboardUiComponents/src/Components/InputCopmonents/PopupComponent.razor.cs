/*
 * Renders Bootstrap modal markup and opens or closes it through script calls, because Visible is
 * never used when building the rendered tree. The element reference captured during render is
 * passed to the script functions OpenModel and CloseModel whenever Visible changes. On first
 * render the component registers a .NET reference and close handling, both keyed by a per-instance
 * GUID. Script or the header close button can call CloseModal, which clears Visible and reports
 * false through VisibleChanged; a bound parent that passes false back then triggers CloseModel.
 * The optional header is either the caller's CustomHead or, when that is null and
 * ShowHeaderWithCloseButton is set, a title with a close button.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using System;
using System.Threading.Tasks;
namespace Dashboard.UiComponents.Components.InputCopmonents
{
    public class PopupComponent : ComponentBase
    {
        [Inject]
        private IJSRuntime _js { get; set; }

        [Parameter]
        public bool Visible { get; set; }

        [Parameter]
        public EventCallback<bool> VisibleChanged { get; set; }

        [Parameter]
        public RenderFragment? CustomHead { get; set; }
        [Parameter]
        public RenderFragment? ChildContent { get; set; }
        [Parameter]
        public RenderFragment? FooterContent { get; set; }
        [Parameter]
        public bool ShowHeaderWithCloseButton { get; set; } = false;
        [Parameter]
        public bool CloseOnClickOutside { get; set; } = true;
        [Parameter]
        public bool CloseOnEscap { get; set; } = true;
        [Parameter]
        public string MaxWidth { get; set; } = "50%";
        [Parameter]
        public string HeaderText { get; set; } = "";

        private ElementReference ModalRef { get; set; }

        /// <summary>
        /// The last Visible value acted on; it starts false, so a popup that begins hidden makes no
        /// script call.
        /// </summary>
        private bool VisibleOldValue { get; set; } = false;
        private DotNetObjectReference<PopupComponent> dotNetHelper;

        /// <summary>
        /// Generated once per instance and passed to both first-render registrations, which ties
        /// the .NET reference to this modal's close handling.
        /// </summary>
        Guid UniqueId = Guid.NewGuid();

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "modal fade");
            // Bootstrap treats a "static" backdrop as one that ignores outside clicks, and a
            // keyboard value of "false" turns off closing with Escape.
            builder.AddAttribute(2, "data-bs-backdrop", CloseOnClickOutside ? "true" : "static");
            builder.AddAttribute(3, "data-bs-keyboard", CloseOnEscap ? "true" : "false");
            builder.AddAttribute(4, "tabindex", "-1");
            builder.AddAttribute(5, "aria-labelledby", "staticBackdropLabel");
            builder.AddAttribute(6, "aria-hidden", "true");
            // This captured reference is what OpenModel, CloseModel and AddCloseHandeling receive.
            builder.AddElementReferenceCapture(7, reference => ModalRef = reference);

            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", "modal-dialog modal-dialog-centered modal-dialog-scrollable modal-xl");
            builder.AddAttribute(10, "style", "max-width:" + MaxWidth);

            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "class", "modal-content");

            if (CustomHead != null)
            {
                builder.OpenElement(13, "div");
                builder.AddAttribute(14, "class", "modal-header");
                builder.AddContent(15, CustomHead);
                builder.CloseElement();
                // The rule separating header from body is drawn only for a custom head, not for
                // the built-in title header.
                builder.AddMarkupContent(16, "<hr class=\"my-0 mx-3\">");
            }
            else if (ShowHeaderWithCloseButton)
            {
                builder.OpenElement(17, "div");
                builder.AddAttribute(18, "class", "modal-header");

                builder.OpenElement(19, "h1");
                builder.AddAttribute(20, "class", "modal-title fs-5");
                builder.AddContent(21, HeaderText);
                builder.CloseElement();

                builder.OpenElement(23, "a");
                builder.AddAttribute(24, "role", "button");
                builder.AddAttribute(25, "class", "btn-close align-self-center");
                builder.AddAttribute(26, "aria-label", "Close");
                builder.AddAttribute(27, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, CloseModal));
                builder.CloseElement();

                builder.CloseElement();
            }

            builder.OpenElement(28, "div");
            builder.AddAttribute(29, "class", "modal-body");
            builder.AddContent(30, ChildContent);
            builder.CloseElement();

            if (FooterContent != null)
            {
                builder.OpenElement(31, "div");
                builder.AddAttribute(32, "class", "modal-footer");
                builder.AddContent(33, FooterContent);
                builder.CloseElement();
            }

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Runs the JS open or close only when Visible differs from the last value seen, so a
        /// parent re-render passing the same value neither reopens nor re-closes the modal. Before
        /// the first render ModalRef is not captured yet; OnAfterRenderAsync runs this then.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {
            if (VisibleOldValue == Visible || ModalRef.Id == null)
                return;
            VisibleOldValue = Visible;
            if (Visible)
            {
                await _js.InvokeVoidAsync("OpenModel", ModalRef);
            }
            else
            {
                await _js.InvokeVoidAsync("CloseModel", ModalRef);
            }
        }
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // Created only on first render, so one reference is registered for the component's
                // lifetime.
                dotNetHelper = DotNetObjectReference.Create(this);

                await _js.InvokeVoidAsync("DotNetHelper.setDotNetHelper", dotNetHelper, UniqueId.ToString());
                await _js.InvokeVoidAsync("AddCloseHandeling", ModalRef, UniqueId.ToString());
                // A popup first rendered with Visible true opens now that ModalRef is captured.
                await OnParametersSetAsync();
            }

            await base.OnAfterRenderAsync(firstRender);
        }

        [JSInvokable]
        public async Task CloseModal()
        {
            // Assigns the parameter directly and leaves VisibleOldValue true, so the next
            // parameter set with false differs from it and runs CloseModel.
            Visible = false;
            await VisibleChanged.InvokeAsync(false);
        }
    }
}
