/*
 * Shows a modal progress indicator by wrapping a PopupComponent, whose Visible parameter follows
 * ShowProgressDialog and whose VisibleChanged callback writes the new value back. Clicking outside
 * is turned off and CloseOnEscap is turned on. The popup's child content is a localized "In
 * progress" heading followed by three small growing spinners.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;

namespace Dashboard.UiComponents.Components.InputCopmonents;

public class InProgressModalComponent : ComponentBase
{
    private const string SpinnerMarkup =
        "<div class=\"spinner-grow spinner-grow-sm\" role=\"status\"><span class=\"visually-hidden\">Loading...</span></div>";

    [Parameter]
    public bool ShowProgressDialog { get; set; }
    [Inject]
    private IStringLocalizer<Dashboard.Dto.Localization.DashboardResource> Loc { get; set; } = default!;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<PopupComponent>(0);
        builder.AddComponentParameter(1, "CloseOnClickOutside", false);
        builder.AddComponentParameter(2, "CloseOnEscap", true);
        builder.AddComponentParameter(3, "MaxWidth", "300px");
        builder.AddComponentParameter(4, "Visible", ShowProgressDialog);
        // Passing this as the receiver makes the callback re-render this component after
        // ShowProgressDialog is updated.
        builder.AddComponentParameter(5, "VisibleChanged",
            EventCallback.Factory.Create<bool>(this, value => ShowProgressDialog = value));
        // The child content is RenderContent, cast to RenderFragment, and it continues the
        // sequence numbers from 7.
        builder.AddAttribute(6, "ChildContent", (RenderFragment)RenderContent);
        builder.CloseComponent();
    }

    private void RenderContent(RenderTreeBuilder content)
    {
        content.OpenElement(7, "div");
        content.AddAttribute(8, "class", "col-12 text-center");

        content.OpenElement(9, "h3");
        content.AddAttribute(10, "class", "d-inline");
        // If the resource key is absent, the localizer returns the key text itself.
        content.AddContent(11, Loc["In progress"].Value);
        content.CloseElement();

        // This literal whitespace keeps the inline heading and the spinners apart on screen.
        content.AddMarkupContent(12, "\n        ");
        content.AddMarkupContent(13, SpinnerMarkup + "\n        ");
        content.AddMarkupContent(14, SpinnerMarkup + "\n        ");
        content.AddMarkupContent(15, SpinnerMarkup);

        content.CloseElement();
    }
}
