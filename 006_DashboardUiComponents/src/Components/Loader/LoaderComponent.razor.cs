/*
 * Renders a placeholder-glow skeleton chosen by LoaderType, with the same per-type strings and
 * card markup as LoaderBaseComponent. OnInitialized settles width, margin, padding and height
 * strings once for Filter, FilterColumnLoader and CardLoader. BuildRenderTree emits a style block,
 * then either fixed markup for FilterInputLoader, SavedFilter and CardBodyLoader or the
 * parameterised card skeleton for every other type.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Dashboard.Dto.Enums;
using Dashboard.UiComponents.Helpers;

namespace Dashboard.UiComponents.Components.Loader
{
    /// <summary>
    /// Placeholder skeleton alone, with no loading flag and no wrapped content, so the caller
    /// decides when to render it. Text, FilterRowLoader and StreamSuggestions have no case
    /// here and fall through to the card skeleton.
    /// </summary>
    public class LoaderComponent : ComponentBase
    {
        [Parameter] public LoaderTypeEnum LoaderType { get; set; } = LoaderTypeEnum.CardLoader;
        [Parameter] public string WidthClass { get; set; }
        [Parameter] public string MarginClass { get; set; }
        [Parameter] public string PaddingClass { get; set; }
        [Parameter] public string HeightValue { get; set; }
        string widthClass { get; set; }
        string marginClass { get; set; }
        string paddingClass { get; set; }
        string heightValue { get; set; }

        /// <summary>
        /// Runs once per instance, so later parameter changes do not update these fields. Types
        /// other than Filter, FilterColumnLoader and CardLoader leave them null.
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
                // Differs from Filter only in the padding string passed to Or: "p-4" in place of "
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
            // Unlike the style block in LoaderBaseComponent, this one has no Loader-text-span
            // rules, and its Loader-filter-span rules carry no !important.
            __builder.AddMarkupContent(0, "<style>\n    .Loader-savedfilter {\n        display: inline-block;\n        width: 350px;\n    }\n\n    .Loader-filter h5 {\n        margin-bottom: 2px;\n    }\n\n        .Loader-filter h5 span {\n            border-radius: 3px;\n        }\n\n    .Loader-filter-span span {\n        min-height: 30px;\n        border-radius: 3px;\n    }\n</style>");
            switch (LoaderType)
            {
                case LoaderTypeEnum.FilterInputLoader:
                    __builder.AddMarkupContent(1, "<div class=\"Loader-filter\"><h5 class=\"card-title placeholder-glow\"><span class=\"placeholder col-5\" style=\"border-radius:3px;\"></span></h5>\n            <p class=\"card-text placeholder-glow Loader-filter-span\"><span class=\"placeholder col-12\"></span></p></div>");
                    break;
                case LoaderTypeEnum.SavedFilter:
                    __builder.AddMarkupContent(2, "<div class=\"Loader-savedfilter\"><p class=\"card-text placeholder-glow Loader-filter-span\"><span class=\"placeholder col-8\"></span>\n                <span class=\"placeholder col-3\"></span></p></div>");
                    break;
                case LoaderTypeEnum.CardBodyLoader:
                    __builder.AddMarkupContent(3, "<div class=\"card-body\"><h5 class=\"card-title placeholder-glow\"><span class=\"placeholder col-6\"></span></h5>\n            <p class=\"card-text placeholder-glow\"><span class=\"placeholder col-7\"></span>\n                <span class=\"placeholder col-4\"></span>\n                <span class=\"placeholder col-4\"></span>\n                <span class=\"placeholder col-6\"></span>\n                <span class=\"placeholder col-8\"></span>\n                <span class=\"placeholder col-7\"></span>\n                <span class=\"placeholder col-4\"></span>\n                <span class=\"placeholder col-4\"></span>\n                <span class=\"placeholder col-6\"></span>\n                <span class=\"placeholder col-8\"></span></p></div>");
                    break;
                // For Text, FilterRowLoader or StreamSuggestions the size fields are null, and
                // concatenation turns null into empty text. The outer class is then " " and the
                // style is "height: " with no height value.
                default:
                    __builder.OpenElement(4, "div");
                    __builder.AddAttribute(5, "class", widthClass + " " + marginClass);
                    __builder.OpenElement(6, "div");
                    // The outer card gets the raw PaddingClass parameter. The card-body below gets
                    // paddingClass from OnInitialized, which for FilterColumnLoader comes from
                    // PaddingClass.Or("p-4").
                    __builder.AddAttribute(7, "class", "card " + PaddingClass);
                    __builder.AddAttribute(8, "aria-hidden", "true");
                    __builder.AddAttribute(9, "style", "height: " + heightValue);
                    __builder.OpenElement(10, "div");
                    // Here paddingClass can differ from the PaddingClass used on the card above,
                    // so a FilterColumnLoader with no PaddingClass pads only the body.
                    __builder.AddAttribute(11, "class", "card-body " + paddingClass);
                    __builder.AddMarkupContent(12, "<h5 class=\"card-title placeholder-glow\"><span class=\"placeholder col-6\"></span></h5>\n                    ");
                    __builder.AddMarkupContent(13, "<p class=\"card-text placeholder-glow\"><span class=\"placeholder col-7\"></span>\n                        <span class=\"placeholder col-4\"></span>\n                        <span class=\"placeholder col-4\"></span>\n                        <span class=\"placeholder col-6\"></span>\n                        <span class=\"placeholder col-8\"></span></p>\n                    <a href=\"#\" tabindex=\"-1\" class=\"btn btn-primary disabled placeholder col-6\"></a>");
                    __builder.CloseElement();
                    __builder.CloseElement();
                    __builder.CloseElement();
                    break;
            }
        }
    }
}
