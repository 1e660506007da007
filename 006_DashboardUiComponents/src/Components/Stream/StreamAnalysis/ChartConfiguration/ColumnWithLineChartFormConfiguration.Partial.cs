/*
 * Renders the settings form for a column-with-line chart, binding each input directly to fields of
 * the cascaded parent's analysisComponent. Its inputs are the first and second X axes with a swap
 * button, the Y axis, a measure calculation, a date grouping and an optional result limit. The
 * option lists come from the parent (dimensions, measures, limit operations) or from the two enum
 * lists held here. Most value changes are plain assignments. The first X axis change goes through
 * the parent's FirstX_AxisChanged, and a Y axis change also clears the measure calculation.
 * Because every callback uses this component as receiver, each change re-renders the form, so
 * dependent parts such as the second-axis filter and the limit controls are rebuilt from the new
 * values.
 */
using System.Linq.Expressions;
using Dashboard.Dto.DynamicStream;
using Dashboard.Dto.Enums;
using Dashboard.UiComponents.Helpers;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;

namespace Dashboard.UiComponents.Components.Stream.StreamAnalysis.ChartConfiguration;

public class ColumnWithLineChartFormConfiguration : ComponentBase
{
    #region Properties / Parameters

    /// <summary>
    /// Supplied by an enclosing StreamAnalysisChartComponent; every read and write in the form goes
    /// through it, so this component holds no chart state of its own.
    /// </summary>
    [CascadingParameter] private StreamAnalysisChartComponent Parent { get; set; } = null!;
    [Inject] private IStringLocalizer<Dashboard.Dto.Localization.DashboardResource> Loc { get; set; } = null!;

    /// <summary>
    /// Built once per component instance as (enum value, display text) pairs and reused on every
    /// render for the date grouping options.
    /// </summary>
    private List<(DateGroupingEnumDto enumItem, string Text)> dateGrouping = EnumHelper.GetEnumList<DateGroupingEnumDto>();
    /// <summary>
    /// Same pairs for the top-option modes, listed only while a limit operation is chosen.
    /// </summary>
    private List<(TopOptionModeEnumDto enumItem, string Text)> TopOptionModes = EnumHelper.GetEnumList<TopOptionModeEnumDto>();

    #endregion Properties / Parameters

    /// <summary>
    /// Sequence numbers are literals so the renderer can match elements between renders; a loop
    /// reuses the same numbers on each pass, which the diff allows. The Input* components require a
    /// ValueExpression and an EditContext cascaded from an enclosing form, which is why every input
    /// passes one.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        // Outer bordered container that wraps all the field groups below.
        builder.AddAttribute(1, "class", "p-2 py-0 rounded-2");
        builder.AddAttribute(2, "style", "border: 2px lightgray solid;");

        // First X axis
        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "class", "mb-2");
        builder.OpenElement(5, "label");
        builder.AddAttribute(6, "class", "form-label");
        builder.AddContent(7, Loc["First X Axis"].Value);
        builder.CloseElement();
        builder.OpenComponent<InputSelect<Guid?>>(9);
        builder.AddComponentParameter(10, "class", "form-select form-select-sm");
        builder.AddComponentParameter(11, "Value", Parent.analysisComponent.FirstXAxisId);
        builder.AddComponentParameter(12, "ValueExpression", (Expression<Func<Guid?>>)(() => Parent.analysisComponent.FirstXAxisId));
        // Routed through the parent instead of a plain assignment, so whatever the parent does on
        // a first-axis change runs there; this component re-renders afterwards because it is the
        // callback receiver.
        builder.AddComponentParameter(13, "ValueChanged", EventCallback.Factory.Create<Guid?>(this, Parent.FirstX_AxisChanged));
        builder.AddComponentParameter(14, "ChildContent", (RenderFragment)(childBuilder =>
        {
            childBuilder.OpenElement(15, "option");
            // Hidden placeholder carrying Guid.Empty: it is shown while no axis is chosen but
            // cannot be picked again from the list.
            childBuilder.AddAttribute(16, "value", Guid.Empty);
            childBuilder.AddAttribute(17, "selected");
            childBuilder.AddAttribute(18, "hidden");
            childBuilder.AddContent(19, Loc["Choose"].Value);
            childBuilder.CloseElement();
            // Offers plain and date dimensions; measures are not valid for an X axis here.
            foreach (var e in Parent.DimensionsAndDateDimensions)
            {
                childBuilder.OpenElement(20, "option");
                childBuilder.AddAttribute(21, "value", e.Id);
                childBuilder.AddContent(22, e.DisplayName);
                childBuilder.CloseElement();
            }
        }));
        builder.CloseComponent();
        builder.CloseElement();

        // Swap button
        builder.OpenElement(24, "div");
        builder.AddAttribute(25, "class", "text-center");
        builder.OpenElement(26, "button");
        builder.AddAttribute(27, "class", "btn btn-dark btn-round btn-sm my-1 px-2 py-0");
        builder.AddAttribute(28, "type", "button");
        // Passing a bool makes Blazor emit the disabled attribute only when true, so the button is
        // enabled whenever the parent reports false.
        builder.AddAttribute(29, "disabled", Parent.IsSwapAxisDisables);
        // The swap itself happens in the parent; after it this form re-renders and both selects
        // show the exchanged ids.
        builder.AddAttribute(30, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Parent.SwapXAxis));
        builder.AddContent(31, Loc["SwapAxis"].Value);
        builder.AddMarkupContent(32, " <i class=\"fas fa-retweet\"></i>");
        builder.CloseElement();
        builder.CloseElement();

        // Second X axis
        builder.OpenElement(34, "div");
        builder.AddAttribute(35, "class", "mb-2");
        builder.OpenElement(36, "label");
        builder.AddAttribute(37, "class", "form-label");
        builder.AddContent(38, Loc["Second X Axis"].Value);
        builder.CloseElement();
        // Unlike the first axis this select is bound to a non-nullable Guid, so "no second axis"
        // is represented by Guid.Empty rather than null.
        builder.OpenComponent<InputSelect<Guid>>(40);
        builder.AddComponentParameter(41, "class", "form-select form-select-sm");
        builder.AddComponentParameter(42, "Value", Parent.analysisComponent.SecondXAxisId);
        builder.AddComponentParameter(43, "ValueChanged", EventCallback.Factory.Create<Guid>(this, value => Parent.analysisComponent.SecondXAxisId = value));
        builder.AddComponentParameter(44, "ValueExpression", (Expression<Func<Guid>>)(() => Parent.analysisComponent.SecondXAxisId));
        builder.AddComponentParameter(45, "ChildContent", (RenderFragment)(childBuilder =>
        {
            childBuilder.OpenElement(46, "option");
            // This placeholder is not hidden, so the user can select Guid.Empty again to clear the
            // second axis.
            childBuilder.AddAttribute(47, "value", Guid.Empty);
            childBuilder.AddContent(48, Loc["Choose"].Value);
            childBuilder.CloseElement();
            // Excludes the current first axis so both axes cannot name the same field; for example
            // with dimensions A, B and C and A chosen first, only B and C are offered here, and
            // the filter is re-evaluated on each render.
            foreach (var e in Parent.DimensionsAndDateDimensions.Where(x => x.Id != Parent.analysisComponent.FirstXAxisId))
            {
                childBuilder.OpenElement(49, "option");
                childBuilder.AddAttribute(50, "value", e.Id);
                childBuilder.AddContent(51, e.DisplayName);
                childBuilder.CloseElement();
            }
        }));
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();

        // Y axis
        builder.OpenElement(53, "div");
        builder.AddAttribute(54, "class", "mb-2");
        builder.OpenElement(55, "label");
        builder.AddAttribute(56, "class", "form-label");
        builder.AddContent(57, Loc["Y Axis"].Value);
        builder.CloseElement();
        builder.OpenComponent<InputSelect<Guid?>>(59);
        builder.AddComponentParameter(58, "Value", Parent.analysisComponent.YAxisId);
        builder.AddComponentParameter(60, "class", "form-select form-select-sm");
        builder.AddComponentParameter(61, "ValueExpression", (Expression<Func<Guid?>>)(() => Parent.analysisComponent.YAxisId));
        // Handled locally so the measure calculation is cleared together with the Y axis change.
        builder.AddComponentParameter(62, "ValueChanged", EventCallback.Factory.Create<Guid?>(this, Y_AxisChanged));
        builder.AddComponentParameter(63, "ChildContent", (RenderFragment)(childBuilder =>
        {
            childBuilder.OpenElement(64, "option");
            childBuilder.AddAttribute(65, "value", Guid.Empty);
            childBuilder.AddAttribute(66, "selected");
            childBuilder.AddAttribute(67, "hidden");
            childBuilder.AddContent(68, Loc["Choose"].Value);
            childBuilder.CloseElement();
            // Unlike the X axes the Y axis may also be a measure, so the combined list of
            // dimensions, date dimensions and measures is offered.
            foreach (var e in Parent.DimensionsAndDateDimensionsAndMeasures)
            {
                childBuilder.OpenElement(69, "option");
                childBuilder.AddAttribute(70, "value", e.Id);
                // The bool form adds selected only to the option whose id equals the current Y
                // axis.
                childBuilder.AddAttribute(71, "selected", e.Id == Parent.analysisComponent.YAxisId);
                childBuilder.AddContent(72, e.DisplayName);
                childBuilder.CloseElement();
            }
        }));
        builder.CloseComponent();
        builder.CloseElement();

        // Measure calculation
        builder.OpenElement(74, "div");
        builder.AddAttribute(75, "class", "mb-2");
        builder.OpenElement(76, "label");
        builder.AddAttribute(77, "class", "form-label");
        builder.AddContent(78, Loc["Measure Calculation"].Value);
        builder.CloseElement();
        builder.OpenComponent<InputSelect<MeasureCalculationEnumDto>>(80);
        builder.AddComponentParameter(81, "class", "form-select form-select-sm");
        builder.AddComponentParameter(82, "Value", Parent.analysisComponent.MeasureCalculation);
        builder.AddComponentParameter(83, "ValueChanged", EventCallback.Factory.Create<MeasureCalculationEnumDto>(this, value => Parent.analysisComponent.MeasureCalculation = value));
        builder.AddComponentParameter(84, "ValueExpression", (Expression<Func<MeasureCalculationEnumDto>>)(() => Parent.analysisComponent.MeasureCalculation));
        builder.AddComponentParameter(85, "ChildContent", (RenderFragment)(childBuilder =>
        {
            childBuilder.OpenElement(86, "option");
            // Placeholder value "0", the numeric form of the enum's default; it stays hidden so a
            // calculation has to be chosen from the real options.
            childBuilder.AddAttribute(87, "value", "0");
            childBuilder.AddAttribute(88, "selected");
            childBuilder.AddAttribute(89, "hidden");
            childBuilder.AddContent(90, Loc["Choose a calculation"].Value);
            childBuilder.CloseElement();
            // Options come from the parent as pairs of calculation value and label; Item1 is bound
            // as the option value and Item2 shown as text.
            foreach (var e in Parent.GetMesuresByColumnType())
            {
                childBuilder.OpenElement(91, "option");
                childBuilder.AddAttribute(92, "value", e.Item1);
                childBuilder.AddContent(93, e.Item2);
                childBuilder.CloseElement();
            }
        }));
        builder.CloseComponent();
        builder.CloseElement();

        // Date grouping
        builder.OpenElement(95, "div");
        builder.AddAttribute(96, "class", "mb-1");
        builder.OpenElement(97, "label");
        builder.AddAttribute(98, "class", "form-label");
        builder.AddContent(99, Loc["Date Grouping"].Value);
        builder.CloseElement();
        builder.OpenComponent<InputSelect<DateGroupingEnumDto>>(101);
        // Disabled whenever the parent reports that no date dimension is chosen, so a grouping can
        // only be edited when it applies.
        builder.AddComponentParameter(102, "disabled", !Parent.IsDateDimentionChosen());
        builder.AddComponentParameter(103, "class", "form-select form-select-sm");
        builder.AddComponentParameter(104, "Value", Parent.analysisComponent.DateGrouping);
        builder.AddComponentParameter(105, "ValueChanged", EventCallback.Factory.Create<DateGroupingEnumDto>(this, value => Parent.analysisComponent.DateGrouping = value));
        builder.AddComponentParameter(106, "ValueExpression", (Expression<Func<DateGroupingEnumDto>>)(() => Parent.analysisComponent.DateGrouping));
        builder.AddComponentParameter(107, "ChildContent", (RenderFragment)(childBuilder =>
        {
            childBuilder.OpenElement(108, "option");
            // Hidden "0" placeholder, as for the measure calculation, shown until a grouping is
            // picked.
            childBuilder.AddAttribute(109, "value", "0");
            childBuilder.AddAttribute(110, "selected");
            childBuilder.AddAttribute(111, "hidden");
            childBuilder.AddContent(112, Loc["Choose a date grouping"].Value);
            childBuilder.CloseElement();
            // Uses the enum list built once in the field above rather than asking the parent.
            foreach (var e in dateGrouping)
            {
                childBuilder.OpenElement(113, "option");
                childBuilder.AddAttribute(114, "value", e.enumItem);
                childBuilder.AddContent(115, e.Text);
                childBuilder.CloseElement();
            }
        }));
        builder.CloseComponent();
        builder.CloseElement();

        // Limit result
        builder.OpenElement(117, "div");
        builder.AddAttribute(118, "class", "mb-1");
        builder.OpenElement(119, "label");
        builder.AddAttribute(120, "class", "form-label");
        builder.AddContent(121, Loc["Limit Result"].Value);
        builder.CloseElement();
        builder.OpenElement(123, "div");
        builder.AddAttribute(124, "class", "row mb-1");
        builder.OpenElement(125, "div");
        builder.AddAttribute(126, "class", "btn-group");
        builder.AddAttribute(127, "role", "group");
        // The radio group renders its radios with the shared name "limit-operation" so they act as
        // one choice.
        builder.OpenComponent<InputRadioGroup<LimitResultModeEnumDto>>(128);
        builder.AddComponentParameter(129, "Name", "limit-operation");
        builder.AddComponentParameter(130, "Value", Parent.analysisComponent.LimitResultOperation);
        builder.AddComponentParameter(131, "ValueChanged", EventCallback.Factory.Create<LimitResultModeEnumDto>(this, value => Parent.analysisComponent.LimitResultOperation = value));
        builder.AddComponentParameter(132, "ValueExpression", (Expression<Func<LimitResultModeEnumDto>>)(() => Parent.analysisComponent.LimitResultOperation));
        builder.AddComponentParameter(133, "ChildContent", (RenderFragment)(childBuilder =>
        {
            // Each operation renders a radio hidden by the btn-check class and a label styled as
            // its button.
            foreach (var item in Parent.LimitResultOperations)
            {
                childBuilder.OpenComponent<InputRadio<LimitResultModeEnumDto>>(134);
                childBuilder.AddComponentParameter(135, "class", "btn-check");
                childBuilder.AddComponentParameter(136, "Value", item.Item1);
                childBuilder.CloseComponent();
                childBuilder.OpenElement(138, "label");
                childBuilder.AddAttribute(139, "class", "btn btn-sm btn-outline-primary min-w-unset");
                // The label has no for attribute, so its own onclick sets the operation; each
                // foreach pass captures its own item, so each label writes its own value.
                childBuilder.AddAttribute(140, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => Parent.analysisComponent.LimitResultOperation = item.Item1));
                childBuilder.AddContent(141, item.Item2);
                childBuilder.CloseElement();
            }
        }));
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();
        // The mode select and row count only appear once a non-default limit operation is chosen;
        // choosing the default value removes them on the next render, while LimitResultMode and
        // LimitRowCount keep their last values.
        if (Parent.analysisComponent.LimitResultOperation != default)
        {
            builder.OpenElement(142, "div");
            builder.AddAttribute(143, "class", "input-group");
            builder.OpenComponent<InputSelect<TopOptionModeEnumDto>>(144);
            builder.AddComponentParameter(145, "class", "form-select form-select-sm");
            builder.AddComponentParameter(146, "Value", Parent.analysisComponent.LimitResultMode);
            builder.AddComponentParameter(147, "ValueChanged", EventCallback.Factory.Create<TopOptionModeEnumDto>(this, value => Parent.analysisComponent.LimitResultMode = value));
            builder.AddComponentParameter(148, "ValueExpression", (Expression<Func<TopOptionModeEnumDto>>)(() => Parent.analysisComponent.LimitResultMode));
            builder.AddComponentParameter(149, "ChildContent", (RenderFragment)(childBuilder =>
            {
                // Lists every top-option mode from the field built at construction; there is no
                // placeholder, so the bound mode's own value is what shows as selected.
                foreach (var e in TopOptionModes)
                {
                    childBuilder.OpenElement(150, "option");
                    childBuilder.AddAttribute(151, "value", e.enumItem);
                    childBuilder.AddContent(152, e.Text);
                    childBuilder.CloseElement();
                }
            }));
            builder.CloseComponent();
            builder.OpenComponent<InputNumber<int>>(154);
            builder.AddComponentParameter(155, "class", "form-control form-control-sm");
            // Passed through as an HTML attribute, so the minimum of 1 is a browser hint only; the
            // bound int is not clamped by this code.
            builder.AddComponentParameter(156, "min", "1");
            builder.AddComponentParameter(157, "Value", Parent.analysisComponent.LimitRowCount);
            builder.AddComponentParameter(158, "ValueChanged", EventCallback.Factory.Create<int>(this, value => Parent.analysisComponent.LimitRowCount = value));
            builder.AddComponentParameter(159, "ValueExpression", (Expression<Func<int>>)(() => Parent.analysisComponent.LimitRowCount));
            builder.CloseComponent();
            builder.CloseElement();
        }
        builder.CloseElement();
    }

    /// <summary>
    /// Sets the new Y axis and resets MeasureCalculation to its default, so a calculation picked
    /// for the previous axis does not stay selected and the user must choose again from the list
    /// the parent builds.
    /// </summary>
    private void Y_AxisChanged(Guid? args)
    {
        Parent.analysisComponent.YAxisId = args;
        Parent.analysisComponent.MeasureCalculation = default;
    }
}
