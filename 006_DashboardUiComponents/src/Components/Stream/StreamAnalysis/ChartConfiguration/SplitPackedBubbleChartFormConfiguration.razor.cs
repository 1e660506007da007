/*
 * Builds a chart settings form for a split packed bubble chart by hand in BuildRenderTree, and
 * every input reads from and writes straight into Parent.analysisComponent, the settings object of
 * the cascaded parent. A bordered box holds the first X axis, a swap button and the second X axis;
 * the Y axis, measure calculation, date grouping and limit-result fields follow below it. Option
 * lists come either from the parent (columns, measures, limit operations) or from two enum lists
 * built once per instance. Each handler is an EventCallback whose receiver is this component, so
 * this form re-renders after any change, and lists that depend on other fields are rebuilt on that
 * pass.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Dashboard.UiComponents.Helpers;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Dashboard.Dto.Enums;
using Dashboard.Dto.Localization;
using Microsoft.Extensions.Localization;

namespace Dashboard.UiComponents.Components.Stream.StreamAnalysis.ChartConfiguration
{
    public class SplitPackedBubbleChartFormConfiguration : ComponentBase
    {
        /// <summary>
        /// Must be supplied by an enclosing cascading value of type StreamAnalysisChartComponent,
        /// since every render and every handler here dereferences Parent without a null check.
        /// </summary>
        [CascadingParameter]
        StreamAnalysisChartComponent Parent { get; set; }
        /// <summary>
        /// Stores the new Y axis and resets the calculation, so a calculation picked for the
        /// previous column is not carried over to the new one.
        /// </summary>
        private void Y_AxisChanged(Guid? args)
        {
            Parent.analysisComponent.YAxisId = args;

            // Zero is the value of the hidden "Choose a calculation" option below, so after a Y
            // axis change the measure select shows that prompt again.
            Parent.analysisComponent.MeasureCalculation = 0;
        }
        [Inject]
        private IStringLocalizer<DashboardResource> Loc { get; set; }

        /// <summary>
        /// Built once when the instance is created and reused on every render; each entry pairs an
        /// enum value with its display text.
        /// </summary>
        List<(DateGroupingEnumDto value, string DisplayName)> dateGrouping = EnumHelper.GetEnumList<DateGroupingEnumDto>();

        List<(TopOptionModeEnumDto value, string DisplayName)> TopOptionModes = EnumHelper.GetEnumList<TopOptionModeEnumDto>();

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "p-2 py-0 rounded-2");
            builder.AddAttribute(2, "style", "border: 2px lightgray solid;");

            // First X axis
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "mb-2");
            builder.OpenElement(5, "label");
            builder.AddAttribute(6, "class", "form-label");
            builder.AddContent(7, Loc["First X Axis"].Value);
            builder.CloseElement();
            builder.AddMarkupContent(8, "\n        ");
            // The value type is nullable, so an unset first X axis is null; the change goes
            // through the parent's FirstX_AxisChanged handler rather than a plain assignment.
            builder.OpenComponent<InputSelect<Guid?>>(9);
            builder.AddComponentParameter(10, "class", "form-select form-select-sm");
            builder.AddComponentParameter(11, "Value", Parent.analysisComponent.FirstXAxisId);
            builder.AddComponentParameter(12, "ValueExpression", (Expression<Func<Guid?>>)(() => Parent.analysisComponent.FirstXAxisId));
            builder.AddComponentParameter(13, "ValueChanged", EventCallback.Factory.Create<Guid?>(this, Parent.FirstX_AxisChanged));
            builder.AddAttribute(14, "ChildContent", (RenderFragment)(childBuilder =>
            {
                childBuilder.OpenElement(15, "option");
                // The prompt option carries Guid.Empty and is marked selected and hidden, so it
                // shows as the initial text but cannot be picked again from the open list.
                childBuilder.AddAttribute(16, "value", Guid.Empty);
                childBuilder.AddAttribute(17, "selected");
                childBuilder.AddAttribute(18, "hidden");
                childBuilder.AddContent(19, Loc["Choose"].Value);
                childBuilder.CloseElement();
                // Each dimension and date dimension becomes one option whose value is the column
                // Id.
                foreach (var column in Parent.DimensionsAndDateDimensions)
                {
                    childBuilder.OpenElement(20, "option");
                    childBuilder.AddAttribute(21, "value", column.Id);
                    childBuilder.AddContent(22, column.DisplayName);
                    childBuilder.CloseElement();
                }
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(23, "\n    ");

            // Swap axis button
            builder.OpenElement(24, "div");
            builder.AddAttribute(25, "class", "text-center");
            builder.OpenElement(26, "button");
            builder.AddAttribute(27, "class", "btn btn-dark btn-round btn-sm my-1 px-2 py-0");
            builder.AddAttribute(28, "type", "button");
            // The parent decides when swapping is allowed; when the flag is false, Blazor leaves
            // the disabled attribute out entirely.
            builder.AddAttribute(29, "disabled", Parent.IsSwapAxisDisables);
            // SwapXAxis runs on the parent, but because this component is the callback receiver,
            // this form re-renders afterwards and shows the swapped selections.
            builder.AddAttribute(30, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Parent.SwapXAxis));
            builder.AddContent(31, Loc["SwapAxis"].Value);
            builder.AddMarkupContent(32, " <i class=\"fas fa-retweet\"></i>");
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(33, "\n    ");

            // Second X axis
            builder.OpenElement(34, "div");
            builder.AddAttribute(35, "class", "mb-2");
            builder.OpenElement(36, "label");
            builder.AddAttribute(37, "class", "form-label");
            builder.AddContent(38, Loc["Second X Axis"].Value);
            builder.CloseElement();
            builder.AddMarkupContent(39, "\n        ");
            // Unlike the first X axis this select is non-nullable, so Guid.Empty is what "not
            // chosen" means here.
            builder.OpenComponent<InputSelect<Guid>>(40);
            builder.AddComponentParameter(41, "class", "form-select form-select-sm");
            builder.AddComponentParameter(42, "Value", Parent.analysisComponent.SecondXAxisId);
            // Only this field is stored; no other setting is reset when the second X axis changes.
            builder.AddComponentParameter(43, "ValueChanged", EventCallback.Factory.Create<Guid>(this, value =>
            {
                Parent.analysisComponent.SecondXAxisId = value;
            }));
            builder.AddComponentParameter(44, "ValueExpression", (Expression<Func<Guid>>)(() => Parent.analysisComponent.SecondXAxisId));
            builder.AddComponentParameter(45, "ChildContent", (RenderFragment)(childBuilder =>
            {
                // This prompt is not hidden, so the user can pick it to return the second X axis
                // to Guid.Empty.
                childBuilder.OpenElement(46, "option");
                childBuilder.AddAttribute(47, "value", Guid.Empty);
                childBuilder.AddContent(48, Loc["Choose"].Value);
                childBuilder.CloseElement();
                // Leaves out the column currently used as first X axis, so both axes cannot name
                // the same column; with columns A, B and C and first axis B, the options are A and
                // C, and the list is recomputed on each render.
                foreach (var column in Parent.DimensionsAndDateDimensions.Where(x => x.Id != Parent.analysisComponent.FirstXAxisId))
                {
                    childBuilder.OpenElement(49, "option");
                    childBuilder.AddAttribute(50, "value", column.Id);
                    childBuilder.AddContent(51, column.DisplayName);
                    childBuilder.CloseElement();
                }
            }));
            builder.CloseComponent();
            builder.CloseElement();
            // Closes the bordered box opened at the start, so only the two X axes and the swap
            // button sit inside the frame and everything after renders below it.
            builder.CloseElement();
            builder.AddMarkupContent(52, "\n");

            // Y axis
            builder.OpenElement(53, "div");
            builder.AddAttribute(54, "class", "mb-2");
            builder.OpenElement(55, "label");
            builder.AddAttribute(56, "class", "form-label");
            builder.AddContent(57, Loc["Y Axis"].Value);
            builder.CloseElement();
            builder.AddMarkupContent(58, "\n    ");
            // The select shows the stored Y axis through Value, whichever path last changed it.
            builder.OpenComponent<InputSelect<Guid?>>(59);
            builder.AddComponentParameter(160, "Value", Parent.analysisComponent.YAxisId);
            builder.AddComponentParameter(60, "class", "form-select form-select-sm");
            builder.AddComponentParameter(61, "ValueExpression", (Expression<Func<Guid?>>)(() => Parent.analysisComponent.YAxisId));
            builder.AddComponentParameter(62, "ValueChanged", EventCallback.Factory.Create<Guid?>(this, Y_AxisChanged));
            builder.AddAttribute(63, "ChildContent", (RenderFragment)(childBuilder =>
            {
                childBuilder.OpenElement(64, "option");
                childBuilder.AddAttribute(65, "value", Guid.Empty);
                childBuilder.AddAttribute(66, "selected");
                childBuilder.AddAttribute(67, "hidden");
                childBuilder.AddContent(68, Loc["Choose"].Value);
                childBuilder.CloseElement();
                // Unlike the X axes, the Y axis may also be a measure column.
                foreach (var column in Parent.DimensionsAndDateDimensionsAndMeasures)
                {
                    childBuilder.OpenElement(69, "option");
                    childBuilder.AddAttribute(70, "value", column.Id);
                    // Marks only the option whose Id equals the stored Y axis; for every other
                    // option the value is false and Blazor omits the attribute.
                    childBuilder.AddAttribute(71, "selected", column.Id == Parent.analysisComponent.YAxisId);
                    childBuilder.AddContent(72, column.DisplayName);
                    childBuilder.CloseElement();
                }
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(73, "\n");

            // Measure calculation
            builder.OpenElement(74, "div");
            builder.AddAttribute(75, "class", "mb-2");
            builder.OpenElement(76, "label");
            builder.AddAttribute(77, "class", "form-label");
            builder.AddContent(78, Loc["Measure Calculation"].Value);
            builder.CloseElement();
            builder.AddMarkupContent(79, "\n    ");
            // The enum select relies on the zero-valued prompt option to show an unset
            // calculation.
            builder.OpenComponent<InputSelect<MeasureCalculationEnumDto>>(80);
            builder.AddComponentParameter(81, "class", "form-select form-select-sm");
            builder.AddComponentParameter(82, "Value", Parent.analysisComponent.MeasureCalculation);
            builder.AddComponentParameter(83, "ValueChanged", EventCallback.Factory.Create<MeasureCalculationEnumDto>(this, value =>
            {
                Parent.analysisComponent.MeasureCalculation = value;
            }));
            builder.AddComponentParameter(84, "ValueExpression", (Expression<Func<MeasureCalculationEnumDto>>)(() => Parent.analysisComponent.MeasureCalculation));
            builder.AddComponentParameter(85, "ChildContent", (RenderFragment)(childBuilder =>
            {
                childBuilder.OpenElement(86, "option");
                childBuilder.AddAttribute(87, "value", "0");
                childBuilder.AddAttribute(88, "selected");
                childBuilder.AddAttribute(89, "hidden");
                childBuilder.AddContent(90, Loc["Choose a calculation"].Value);
                childBuilder.CloseElement();
                // Called on every render, so after Y_AxisChanged resets the calculation the list
                // is rebuilt for the current state; Item1 is the option value and Item2 its label.
                foreach (var measure in Parent.GetMesuresByColumnType())
                {
                    childBuilder.OpenElement(91, "option");
                    childBuilder.AddAttribute(92, "value", measure.Item1);
                    childBuilder.AddContent(93, measure.Item2);
                    childBuilder.CloseElement();
                }
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(94, "\n");

            // Date grouping
            builder.OpenElement(95, "div");
            builder.AddAttribute(96, "class", "mb-1");
            builder.OpenElement(97, "label");
            builder.AddAttribute(98, "class", "form-label");
            builder.AddContent(99, Loc["Date Grouping"].Value);
            builder.CloseElement();
            builder.AddMarkupContent(100, "\n    ");
            builder.OpenComponent<InputSelect<DateGroupingEnumDto>>(101);
            // Unmatched parameters such as disabled are passed on to the rendered select element,
            // so grouping can only be chosen while the parent reports that a date dimension is
            // selected.
            builder.AddComponentParameter(102, "disabled", !Parent.IsDateDimentionChosen());
            builder.AddComponentParameter(103, "class", "form-select form-select-sm");
            builder.AddComponentParameter(104, "Value", Parent.analysisComponent.DateGrouping);
            builder.AddComponentParameter(105, "ValueChanged", EventCallback.Factory.Create<DateGroupingEnumDto>(this, value =>
            {
                Parent.analysisComponent.DateGrouping = value;
            }));
            builder.AddComponentParameter(106, "ValueExpression", (Expression<Func<DateGroupingEnumDto>>)(() => Parent.analysisComponent.DateGrouping));
            builder.AddComponentParameter(107, "ChildContent", (RenderFragment)(childBuilder =>
            {
                childBuilder.OpenElement(108, "option");
                // The string "0" matches the enum's zero value, so a default DateGrouping shows
                // this prompt.
                childBuilder.AddAttribute(109, "value", "0");
                childBuilder.AddAttribute(110, "selected");
                childBuilder.AddAttribute(111, "hidden");
                childBuilder.AddContent(112, Loc["Choose a date grouping"].Value);
                childBuilder.CloseElement();
                foreach (var grouping in dateGrouping)
                {
                    childBuilder.OpenElement(113, "option");
                    childBuilder.AddAttribute(114, "value", grouping.value);
                    childBuilder.AddContent(115, grouping.DisplayName);
                    childBuilder.CloseElement();
                }
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(116, "\n");

            // Limit result
            builder.OpenElement(117, "div");
            builder.AddAttribute(118, "class", "mb-1");
            builder.OpenElement(119, "label");
            builder.AddAttribute(120, "class", "form-label");
            builder.AddContent(121, Loc["Limit Result"].Value);
            builder.CloseElement();
            builder.AddMarkupContent(122, "\n    ");
            builder.OpenElement(123, "div");
            builder.AddAttribute(124, "class", "row mb-1");
            builder.OpenElement(125, "div");
            builder.AddAttribute(126, "class", "btn-group");
            builder.AddAttribute(127, "role", "group");
            // Renders the limit operations as a button group; each radio is styled with btn-check
            // and the label next to it acts as the visible button.
            builder.OpenComponent<InputRadioGroup<LimitResultModeEnumDto>>(128);
            builder.AddComponentParameter(129, "Name", "limit-operation");
            builder.AddComponentParameter(130, "Value", Parent.analysisComponent.LimitResultOperation);
            builder.AddComponentParameter(131, "ValueChanged", EventCallback.Factory.Create<LimitResultModeEnumDto>(this, value =>
            {
                Parent.analysisComponent.LimitResultOperation = value;
            }));
            builder.AddComponentParameter(132, "ValueExpression", (Expression<Func<LimitResultModeEnumDto>>)(() => Parent.analysisComponent.LimitResultOperation));
            builder.AddComponentParameter(133, "ChildContent", (RenderFragment)(childBuilder =>
            {
                // One radio and one label are emitted per operation, and the value comes from
                // Item1 and the text from Item2.
                foreach (var item in Parent.LimitResultOperations)
                {
                    childBuilder.OpenComponent<InputRadio<LimitResultModeEnumDto>>(134);
                    childBuilder.AddComponentParameter(135, "class", "btn-check");
                    childBuilder.AddComponentParameter(136, "Value", item.Item1);
                    childBuilder.CloseComponent();
                    childBuilder.AddMarkupContent(137, "\n                    ");
                    childBuilder.OpenElement(138, "label");
                    childBuilder.AddAttribute(139, "class", "btn btn-sm btn-outline-primary min-w-unset");
                    // The label has no for attribute and the radio has no id, so clicking the
                    // label does not check the radio by itself; this handler sets the operation
                    // directly, and the re-render then updates the group.
                    childBuilder.AddAttribute(140, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
                    {
                        // The foreach variable is a new variable on each pass, so each label
                        // captures and sets its own operation.
                        Parent.analysisComponent.LimitResultOperation = item.Item1;
                    }));
                    childBuilder.AddContent(141, item.Item2);
                    childBuilder.CloseElement();
                }
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            // The mode and row count inputs appear only when an operation other than the enum's
            // default value is chosen; going back to the default hides them but leaves
            // LimitResultMode and LimitRowCount as stored.
            if (Parent.analysisComponent.LimitResultOperation != default(LimitResultModeEnumDto))
            {
                builder.OpenElement(142, "div");
                builder.AddAttribute(143, "class", "input-group");
                builder.OpenComponent<InputSelect<TopOptionModeEnumDto>>(144);
                builder.AddComponentParameter(145, "class", "form-select form-select-sm");
                builder.AddComponentParameter(146, "Value", Parent.analysisComponent.LimitResultMode);
                builder.AddComponentParameter(147, "ValueChanged", EventCallback.Factory.Create<TopOptionModeEnumDto>(this, value =>
                {
                    Parent.analysisComponent.LimitResultMode = value;
                }));
                builder.AddComponentParameter(148, "ValueExpression", (Expression<Func<TopOptionModeEnumDto>>)(() => Parent.analysisComponent.LimitResultMode));
                builder.AddComponentParameter(149, "ChildContent", (RenderFragment)(childBuilder =>
                {
                    // This select has no prompt option, so it always shows one of the enum's
                    // values.
                    foreach (var mode in TopOptionModes)
                    {
                        childBuilder.OpenElement(150, "option");
                        childBuilder.AddAttribute(151, "value", mode.value);
                        childBuilder.AddContent(152, mode.DisplayName);
                        childBuilder.CloseElement();
                    }
                }));
                builder.CloseComponent();
                builder.AddMarkupContent(153, "\n            ");
                builder.OpenComponent<InputNumber<int>>(154);
                builder.AddComponentParameter(155, "class", "form-control form-control-sm");
                // The min attribute is passed through to the HTML input and only guides the
                // browser; the handler below stores whatever int the input parses.
                builder.AddComponentParameter(156, "min", "1");
                builder.AddComponentParameter(157, "Value", Parent.analysisComponent.LimitRowCount);
                builder.AddComponentParameter(158, "ValueChanged", EventCallback.Factory.Create<int>(this, value =>
                {
                    Parent.analysisComponent.LimitRowCount = value;
                }));
                builder.AddComponentParameter(159, "ValueExpression", (Expression<Func<int>>)(() => Parent.analysisComponent.LimitRowCount));
                builder.CloseComponent();
                builder.CloseElement();
            }
            // Closes the Limit Result wrapper, which holds both the button group row and the
            // optional input group.
            builder.CloseElement();
        }
    }
}
