/*
 * Shows a Bootstrap placeholder-glow skeleton while IsLoading is true, and the wrapped
 * ChildContent otherwise. OnInitialized settles the width, margin, padding and height strings for
 * three card-style loader types once, from the parameters and per-type strings passed through Or.
 * BuildRenderTree then picks fixed markup by LoaderType and falls back to a card skeleton built
 * from those strings. ChildContent is rendered into the tree in both states and only hidden with
 * display:none while loading, so its components exist and keep their state as the flag changes.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Dashboard.Dto.Enums;
using Dashboard.UiComponents.Helpers;

namespace Dashboard.UiComponents.Components.Loader
{
    public class LoaderBaseComponent : ComponentBase
    {
        [Parameter] public RenderFragment ChildContent { get; set; }
        /// <summary>
        /// CardLoader has no case of its own in the render switch, so it lands in the default card
        /// skeleton.
        /// </summary>
        [Parameter] public LoaderTypeEnum LoaderType { get; set; } = LoaderTypeEnum.CardLoader;
        [Parameter] public string WidthClass { get; set; }
        [Parameter] public string MarginClass { get; set; }
        [Parameter] public string PaddingClass { get; set; }
        [Parameter] public string HeightValue { get; set; }
        [Parameter] public string DisplayClass { get; set; } = "block";
        /// <summary>
        /// This flag only changes which part is visible; the wrapper around ChildContent stays in
        /// the tree either way.
        /// </summary>
        [Parameter] public bool IsLoading { get; set; }

        string widthClass { get; set; }
        string marginClass { get; set; }
        string paddingClass { get; set; }
        string heightValue { get; set; }

        /// <summary>
        /// Runs once per component instance, so later changes to LoaderType or the size parameters
        /// do not reach these fields. Only Filter, FilterColumnLoader and CardLoader set them; for
        /// any other type they stay null.
        /// </summary>
        protected override void OnInitialized()
        {
            switch (LoaderType)
            {
                case LoaderTypeEnum.Filter:
                    widthClass = WidthClass.Or(" ");
                    marginClass = MarginClass.Or("mb-3");
                    paddingClass = PaddingClass.Or(" ");
                    heightValue = HeightValue.Or("450px");
                    break;
                // Same as Filter except for the padding string passed to Or: "p-4" in place of "
                // ".
                case LoaderTypeEnum.FilterColumnLoader:
                    widthClass = WidthClass.Or(" ");
                    marginClass = MarginClass.Or("mb-3");
                    paddingClass = PaddingClass.Or("p-4");
                    heightValue = HeightValue.Or("450px");
                    break;
                case LoaderTypeEnum.CardLoader:
                    widthClass = WidthClass.Or(" ");
                    marginClass = MarginClass.Or(" ");
                    paddingClass = PaddingClass.Or(" ");
                    heightValue = HeightValue.Or("450px");
                    break;
            }
        }

        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            // The style block is emitted on every render, loading or not. It includes the
            // Loader-text-span rules that the Text skeleton uses.
            __builder.AddMarkupContent(0, "<style>\n    .Loader-savedfilter {\n        display: inline-block;\n        width: 350px;\n    }\n\n    .Loader-filter h5 {\n        margin-bottom: 2px;\n    }\n\n        .Loader-filter h5 span {\n            border-radius: 3px;\n        }\n\n    .Loader-filter-span span {\n        min-height: 30px !important;\n        border-radius: 3px !important;\n    }\n\n    .Loader-text-span span {\n        min-height: 20px;\n        border-radius: 3px;\n    }\n</style>");
            if (IsLoading)
            {
                // Each case uses its own fixed sequence number. Blazor's diffing compares these
                // numbers between renders, so they must stay constant and distinct when cases are
                // added or moved.
                switch (LoaderType)
                {
                    case LoaderTypeEnum.Text:
                        __builder.AddMarkupContent(1, "<div class=\"Loader-filter\"><p class=\"card-text placeholder-glow Loader-text-span\"><span class=\"placeholder col-12\"></span></p></div>");
                        break;
                    case LoaderTypeEnum.FilterInputLoader:
                        __builder.AddMarkupContent(2, "<div class=\"Loader-filter\"><h5 class=\"card-title placeholder-glow\"><span class=\"placeholder col-5\" style=\"border-radius:3px;\"></span></h5>\n                <p class=\"card-text placeholder-glow Loader-filter-span\"><span class=\"placeholder col-12\"></span></p></div>");
                        break;
                    case LoaderTypeEnum.FilterRowLoader:
                        // Five identical label-plus-input skeletons in one Bootstrap row. Each
                        // takes a quarter of the row width from the md breakpoint up and the full
                        // width below it.
                        __builder.AddMarkupContent(3, "<div class=\"row\"><div class=\"col-md-3 col-12 mb-3\"><div class=\"Loader-filter\"><h5 class=\"card-title placeholder-glow\"><span class=\"placeholder col-5\" style=\"border-radius:3px;\"></span></h5>\n                        <p class=\"card-text placeholder-glow Loader-filter-span\"><span class=\"placeholder col-12\"></span></p></div></div>\n                <div class=\"col-md-3 col-12 mb-3\"><div class=\"Loader-filter\"><h5 class=\"card-title placeholder-glow\"><span class=\"placeholder col-5\" style=\"border-radius:3px;\"></span></h5>\n                        <p class=\"card-text placeholder-glow Loader-filter-span\"><span class=\"placeholder col-12\"></span></p></div></div>\n                <div class=\"col-md-3 col-12 mb-3\"><div class=\"Loader-filter\"><h5 class=\"card-title placeholder-glow\"><span class=\"placeholder col-5\" style=\"border-radius:3px;\"></span></h5>\n                        <p class=\"card-text placeholder-glow Loader-filter-span\"><span class=\"placeholder col-12\"></span></p></div></div> \n                <div class=\"col-md-3 col-12 mb-3\"><div class=\"Loader-filter\"><h5 class=\"card-title placeholder-glow\"><span class=\"placeholder col-5\" style=\"border-radius:3px;\"></span></h5>\n                        <p class=\"card-text placeholder-glow Loader-filter-span\"><span class=\"placeholder col-12\"></span></p></div></div> \n                <div class=\"col-md-3 col-12 mb-3\"><div class=\"Loader-filter\"><h5 class=\"card-title placeholder-glow\"><span class=\"placeholder col-5\" style=\"border-radius:3px;\"></span></h5>\n                        <p class=\"card-text placeholder-glow Loader-filter-span\"><span class=\"placeholder col-12\"></span></p></div></div></div>");
                        break;
                    case LoaderTypeEnum.SavedFilter:
                        __builder.AddMarkupContent(4, "<div class=\"Loader-savedfilter\"><p class=\"card-text placeholder-glow Loader-filter-span\"><span class=\"placeholder col-8\"></span>\n                    <span class=\"placeholder col-3\"></span></p></div>");
                        break;
                    case LoaderTypeEnum.CardBodyLoader:
                        __builder.AddMarkupContent(5, "<div class=\"card-body\"><h5 class=\"card-title placeholder-glow\"><span class=\"placeholder col-6\"></span></h5>\n                <p class=\"card-text placeholder-glow\"><span class=\"placeholder col-7\"></span>\n                    <span class=\"placeholder col-4\"></span>\n                    <span class=\"placeholder col-4\"></span>\n                    <span class=\"placeholder col-6\"></span>\n                    <span class=\"placeholder col-8\"></span>\n                    <span class=\"placeholder col-7\"></span>\n                    <span class=\"placeholder col-4\"></span>\n                    <span class=\"placeholder col-4\"></span>\n                    <span class=\"placeholder col-6\"></span>\n                    <span class=\"placeholder col-8\"></span></p></div>");
                        break;
                    case LoaderTypeEnum.StreamSuggestions:
                        // Four one-line suggestion skeletons inside a scrollable container.
                        __builder.AddMarkupContent(6, "<div class=\"overflow-auto Loader-filter-span\" style=\"margin-top: 7px !important;\"><div class=\"card-suggestion-item\"><p class=\"card-text placeholder-glow\"><span class=\"placeholder col-12\"></span></p></div>\n                <div class=\"card-suggestion-item\"><p class=\"card-text placeholder-glow\"><span class=\"placeholder col-12\"></span></p></div>\n                <div class=\"card-suggestion-item\"><p class=\"card-text placeholder-glow\"><span class=\"placeholder col-12\"></span></p></div>\n                <div class=\"card-suggestion-item\"><p class=\"card-text placeholder-glow\"><span class=\"placeholder col-12\"></span></p></div></div>");
                        break;
                    // Card skeleton used for Filter, FilterColumnLoader, CardLoader and any
                    // type without its own case. The outer div takes width and margin classes, and
                    // the height goes into an inline style, e.g. "height: 450px" with the
                    // defaults.
                    default:
                        __builder.OpenElement(7, "div");
                        // If a type outside Filter, FilterColumnLoader and CardLoader reaches this
                        // branch, the fields are still null. String concatenation treats null as
                        // empty, so the class is " " and the style is "height: " with no value.
                        __builder.AddAttribute(8, "class", widthClass + " " + marginClass);
                        __builder.OpenElement(9, "div");
                        // The outer card takes the raw PaddingClass parameter, while the inner
                        // card-body takes paddingClass as settled in OnInitialized.
                        __builder.AddAttribute(10, "class", "card " + PaddingClass);
                        __builder.AddAttribute(11, "aria-hidden", "true");
                        __builder.AddAttribute(12, "style", "height: " + heightValue);
                        __builder.OpenElement(13, "div");
                        __builder.AddAttribute(14, "class", "card-body " + paddingClass);
                        __builder.AddMarkupContent(15, "<h5 class=\"card-title placeholder-glow\"><span class=\"placeholder col-6\"></span></h5>\n                        ");
                        __builder.AddMarkupContent(16, "<p class=\"card-text placeholder-glow\"><span class=\"placeholder col-7\"></span>\n                            <span class=\"placeholder col-4\"></span>\n                            <span class=\"placeholder col-4\"></span>\n                            <span class=\"placeholder col-6\"></span>\n                            <span class=\"placeholder col-8\"></span></p>\n                        <a href=\"#\" tabindex=\"-1\" class=\"btn btn-primary disabled placeholder col-6\"></a>");
                        __builder.CloseElement();
                        __builder.CloseElement();
                        __builder.CloseElement();
                        break;
                }
            }
            // This wrapper is always emitted after any skeleton. While loading it is hidden with
            // display none; otherwise it uses DisplayClass, for example "display: block" with the
            // default.
            __builder.OpenElement(17, "div");
            // h-100 makes the wrapper take the full height of its parent.
            __builder.AddAttribute(18, "class", "h-100");
            __builder.AddAttribute(19, "style", "display: " + (IsLoading ? "none" : DisplayClass));
            __builder.AddContent(20, ChildContent);
            __builder.CloseElement();
        }
    }
}
