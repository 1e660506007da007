/*
 * Renders one fixed-size SVG icon chosen by the SVGType parameter. The static Paths table maps
 * each enum value to inner markup, and BuildRenderTree wraps that markup in a single svg element
 * inserted as raw markup.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Dashboard.UiComponents.Components
{
    /// <summary>
    /// A plain inline SVG icon, one per SVGTypeEnum value. It draws with currentColor, so it takes
    /// the colour of the button or text around it.
    /// </summary>
    public class SVGCrud : ComponentBase
    {
        /// <summary>
        /// Each value needs an entry in Paths; a value without one makes rendering throw
        /// KeyNotFoundException.
        /// </summary>
        public enum SVGTypeEnum
        {
            Upload,
            Database,
            Pluse,
            Delete,
            CommentSlash,
            Excel,
            PieChart,
            Config,
            Filter,
            Save,
            Copy,
            Layers,
            OpenEye
        }

        /// <summary>
        /// Left unset, it is Upload, the enum's first value.
        /// </summary>
        [Parameter] public SVGTypeEnum SVGType { get; set; }

        /// <summary>
        /// Being static, one table is built once and shared by all instances. Its strings go in
        /// unescaped, so each must be well-formed SVG markup.
        /// </summary>
        private static readonly Dictionary<SVGTypeEnum, string> Paths = new()
        {
            { SVGTypeEnum.Upload, "<path d=\"M12 16V4M7 9l5-5 5 5\"/><path d=\"M4 16v4h16v-4\"/>" },
            { SVGTypeEnum.Database, "<ellipse cx=\"12\" cy=\"5\" rx=\"8\" ry=\"3\"/><path d=\"M4 5v14c0 1.7 3.6 3 8 3s8-1.3 8-3V5\"/><path d=\"M4 12c0 1.7 3.6 3 8 3s8-1.3 8-3\"/>" },
            { SVGTypeEnum.Pluse, "<path d=\"M12 5v14M5 12h14\"/>" },
            { SVGTypeEnum.Delete, "<path d=\"M4 7h16M9 7V4h6v3M6 7l1 13h10l1-13M10 11v6M14 11v6\"/>" },
            { SVGTypeEnum.CommentSlash, "<path d=\"M4 5h16v11H9l-5 4z\"/><path d=\"M3 3l18 18\"/>" },
            { SVGTypeEnum.Excel, "<path d=\"M6 2h9l5 5v15H6z\"/><path d=\"M15 2v5h5M9 11l6 7M15 11l-6 7\"/>" },
            { SVGTypeEnum.PieChart, "<path d=\"M12 3a9 9 0 1 0 9 9h-9z\"/><path d=\"M15 2v7h7a7 7 0 0 0-7-7z\"/>" },
            { SVGTypeEnum.Config, "<circle cx=\"12\" cy=\"12\" r=\"3\"/><path d=\"M12 2v3M12 19v3M2 12h3M19 12h3M4.9 4.9l2.1 2.1M17 17l2.1 2.1M4.9 19.1L7 17M17 7l2.1-2.1\"/>" },
            { SVGTypeEnum.Filter, "<path d=\"M3 4h18l-7 8v6l-4 2v-8z\"/>" },
            { SVGTypeEnum.Save, "<path d=\"M4 4h13l3 3v13H4z\"/><path d=\"M8 4v5h8V4M8 20v-6h8v6\"/>" },
            { SVGTypeEnum.Copy, "<rect x=\"8\" y=\"8\" width=\"12\" height=\"12\"/><path d=\"M16 8V4H4v12h4\"/>" },
            { SVGTypeEnum.Layers, "<path d=\"M12 3l9 5-9 5-9-5z\"/><path d=\"M3 13l9 5 9-5\"/>" },
            { SVGTypeEnum.OpenEye, "<path d=\"M2 12s4-7 10-7 10 7 10 7-4 7-10 7S2 12 2 12z\"/><circle cx=\"12\" cy=\"12\" r=\"3\"/>" },
        };

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The 24-unit viewBox is scaled to 16 pixels, a factor of 2/3, so a stroke-width of 2
            // units draws about 1.33 pixels. aria-hidden keeps screen readers off the icon.
            builder.AddMarkupContent(0, "<svg xmlns=\"http://www.w3.org/2000/svg\" width=\"16\" height=\"16\" viewBox=\"0 0 24 24\" fill=\"none\" stroke=\"currentColor\" stroke-width=\"2\" stroke-linecap=\"round\" stroke-linejoin=\"round\" aria-hidden=\"true\">" + Paths[SVGType] + "</svg>");
        }
    }
}
