/*
 * Renders the heatmap chart's settings form: the first and second X axis, the Y axis, the measure
 * calculation, the date grouping and the result limit. Every value it reads or writes lives on the
 * cascaded Parent's analysisComponent, and the option lists come from Parent as well, so this
 * component keeps no chart state of its own. Each change handler writes straight back to
 * analysisComponent, and on the next render the tree is rebuilt from those values. AddLabel,
 * AddSelect, AddPlaceholderOption and AddOption wrap each piece of markup in its own region, so
 * every helper can number its frames from zero.
 */
using System.Linq.Expressions;
using Dashboard.Dto.Enums;
using Dashboard.Dto.Localization;
using Dashboard.UiComponents.Helpers;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;

namespace Dashboard.UiComponents.Components.Stream.StreamAnalysis.ChartConfiguration;

public class HeatmapChartFormConfiguration : ComponentBase
{
    /// <summary>
    /// Every render and handler dereferences this with Parent!, so the component can only be used
    /// inside a StreamAnalysisChartComponent that cascades itself.
    /// </summary>
    [CascadingParameter]
    private StreamAnalysisChartComponent? Parent { get; set; }

    [Inject]
    private IStringLocalizer<DashboardResource> Loc { get; set; } = default!;

    /// <summary>
    /// Handles the Y axis select's ValueChanged event.
    /// </summary>
    private void Y_AxisChanged(Guid? args)
    {
        Parent!.analysisComponent.YAxisId = args;
        // The calculation choices are rebuilt from Parent on each render, so the stored
        // calculation is reset to its default here rather than left paired with a different Y
        // axis.
        Parent!.analysisComponent.MeasureCalculation = default;
    }

    /// <summary>
    /// Value and display pairs built once per component instance and reused on every render for the
    /// date grouping options.
    /// </summary>
    private List<(Dto.Enums.DateGroupingEnumDto Value, string Display)> dateGrouping = EnumHelper.GetEnumList<Dto.Enums.DateGroupingEnumDto>();
    /// <summary>
    /// Value and display pairs for the limit mode select, rendered only while a limit operation is
    /// chosen.
    /// </summary>
    private List<(Dto.Enums.TopOptionModeEnumDto Value, string Display)> TopOptionModes = EnumHelper.GetEnumList<Dto.Enums.TopOptionModeEnumDto>();

    /// <summary>
    /// Builds the form by hand with RenderTreeBuilder, reading the current analysisComponent values
    /// on every render, so a change made through any handler shows up the next time the tree is
    /// built.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "p-2 py-0 rounded-2");
        builder.AddAttribute(2, "style", "border: 2px lightgray solid;");

        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "class", "mb-2");
        AddLabel(builder, 5, "First X Axis");
        AddSelect(builder, 6,
            Parent!.analysisComponent.FirstXAxisId,
            Parent!.FirstX_AxisChanged,
            () => Parent!.analysisComponent.FirstXAxisId,
            options =>
            {
                // The placeholder carries Guid.Empty and is rendered selected and hidden, so it
                // shows only while nothing matches and can't be picked from the list.
                AddPlaceholderOption(options, 0, Guid.Empty, "Choose", true);
                foreach (var column in Parent!.DimensionsAndDateDimensions)
                {
                    AddOption(options, 1, column.Id, column.DisplayName);
                }
            });
        builder.CloseElement();

        builder.OpenElement(7, "div");
        builder.AddAttribute(8, "class", "text-center");
        builder.OpenElement(9, "button");
        builder.AddAttribute(10, "class", "btn btn-dark btn-round btn-sm my-1 px-2 py-0");
        builder.AddAttribute(11, "type", "button");
        builder.AddAttribute(12, "disabled", Parent!.IsSwapAxisDisables);
        // The swap is done by Parent; the button's disabled state is taken from
        // Parent.IsSwapAxisDisables on each render.
        builder.AddAttribute(13, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Parent!.SwapXAxis));
        builder.AddContent(14, Text("SwapAxis"));
        builder.AddMarkupContent(15, " <i class=\"fas fa-retweet\"></i>");
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(16, "div");
        builder.AddAttribute(17, "class", "mb-2");
        AddLabel(builder, 18, "Second X Axis");
        AddSelect(builder, 19,
            Parent!.analysisComponent.SecondXAxisId,
            value => Parent!.analysisComponent.SecondXAxisId = value,
            () => Parent!.analysisComponent.SecondXAxisId,
            options =>
            {
                // Unlike the first axis, this placeholder is not hidden, so it stays selectable
                // and choosing it stores Guid.Empty as the second axis.
                AddPlaceholderOption(options, 0, Guid.Empty, "Choose", false);
                var firstXAxisId = Parent!.analysisComponent.FirstXAxisId;
                // Leaves out the column already chosen as the first X axis. For example, with
                // columns A, B and C and A as the first axis, only B and C are listed; when no
                // first axis is set, all three appear.
                foreach (var column in Parent!.DimensionsAndDateDimensions.Where(x => !firstXAxisId.HasValue || x.Id != firstXAxisId.Value))
                {
                    AddOption(options, 1, column.Id, column.DisplayName);
                }
            });
        builder.CloseElement();

        builder.CloseElement();

        builder.OpenElement(20, "div");
        builder.AddAttribute(21, "class", "mb-2");
        AddLabel(builder, 22, "Y Axis");
        // Value shows the stored Y axis, whichever path last changed it.
        builder.OpenComponent<InputSelect<Guid?>>(23);
        builder.AddComponentParameter(59, "Value", Parent!.analysisComponent.YAxisId);
        builder.AddComponentParameter(24, "class", "form-select form-select-sm");
        builder.AddComponentParameter(25, "ValueExpression", (Expression<Func<Guid?>>)(() => Parent!.analysisComponent.YAxisId));
        // Routed through Y_AxisChanged so that picking a new Y axis also clears the measure
        // calculation.
        builder.AddComponentParameter(26, "ValueChanged", EventCallback.Factory.Create<Guid?>(this, Y_AxisChanged));
        builder.AddComponentParameter(27, "ChildContent", (RenderFragment)(options =>
        {
            AddPlaceholderOption(options, 0, Guid.Empty, "Choose", true);
            var yAxisId = Parent!.analysisComponent.YAxisId;
            // Unlike the other selects, this list draws on measures as well as dimensions and date
            // dimensions.
            foreach (var column in Parent!.DimensionsAndDateDimensionsAndMeasures)
            {
                options.OpenElement(1, "option");
                options.AddAttribute(2, "value", column.Id);
                // Each option also marks itself selected when its Id equals the stored YAxisId, so
                // the matching entry is highlighted in the list.
                options.AddAttribute(3, "selected", yAxisId.HasValue && column.Id == yAxisId.Value);
                options.AddContent(4, column.DisplayName);
                options.CloseElement();
            }
        }));
        builder.CloseComponent();
        builder.CloseElement();

        builder.OpenElement(28, "div");
        builder.AddAttribute(29, "class", "mb-2");
        AddLabel(builder, 30, "Measure Calculation");
        AddSelect(builder, 31,
            Parent!.analysisComponent.MeasureCalculation,
            value => Parent!.analysisComponent.MeasureCalculation = value,
            () => Parent!.analysisComponent.MeasureCalculation,
            options =>
            {
                // The placeholder value "0" stands for the calculation's zero value, which is also
                // what Y_AxisChanged resets it to, so after a Y axis change this prompt is shown
                // again.
                AddPlaceholderOption(options, 0, "0", "Choose a calculation", true);
                foreach (var measure in Parent!.GetMesuresByColumnType())
                {
                    AddOption(options, 1, measure.Item1, measure.Item2);
                }
            });
        builder.CloseElement();

        builder.OpenElement(32, "div");
        builder.AddAttribute(33, "class", "mb-1");
        AddLabel(builder, 34, "Date Grouping");
        AddSelect(builder, 35,
            Parent!.analysisComponent.DateGrouping,
            value => Parent!.analysisComponent.DateGrouping = value,
            () => Parent!.analysisComponent.DateGrouping,
            options =>
            {
                AddPlaceholderOption(options, 0, "0", "Choose a date grouping", true);
                foreach (var grouping in dateGrouping)
                {
                    AddOption(options, 1, grouping.Value, grouping.Display);
                }
            },
            disabled: !Parent!.IsDateDimentionChosen());
        builder.CloseElement();

        builder.OpenElement(36, "div");
        builder.AddAttribute(37, "class", "mb-1");
        AddLabel(builder, 38, "Limit Result");
        builder.OpenElement(39, "div");
        builder.AddAttribute(40, "class", "row mb-1");
        builder.OpenElement(41, "div");
        builder.AddAttribute(42, "class", "btn-group");
        builder.AddAttribute(43, "role", "group");
        builder.OpenComponent<InputRadioGroup<LimitResultModeEnumDto>>(44);
        builder.AddComponentParameter(45, "Name", "limit-operation");
        builder.AddComponentParameter(46, "Value", Parent!.analysisComponent.LimitResultOperation);
        // Picking a radio writes the operation straight onto analysisComponent, and that value
        // decides below whether the mode and row count inputs are rendered.
        builder.AddComponentParameter(47, "ValueChanged", EventCallback.Factory.Create<LimitResultModeEnumDto>(this, value => Parent!.analysisComponent.LimitResultOperation = value));
        builder.AddComponentParameter(48, "ValueExpression", (Expression<Func<LimitResultModeEnumDto>>)(() => Parent!.analysisComponent.LimitResultOperation));
        builder.AddComponentParameter(49, "ChildContent", (RenderFragment)(radios =>
        {
            foreach (var item in Parent!.LimitResultOperations)
            {
                radios.OpenComponent<InputRadio<LimitResultModeEnumDto>>(0);
                radios.AddComponentParameter(1, "class", "btn-check");
                radios.AddComponentParameter(2, "Value", item.Item1);
                radios.CloseComponent();
                radios.OpenElement(3, "label");
                radios.AddAttribute(4, "class", "btn btn-sm btn-outline-primary min-w-unset");
                // Clicking a label also sets the operation directly, so the button-styled label
                // changes the value the same way its radio does.
                radios.AddAttribute(5, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { Parent!.analysisComponent.LimitResultOperation = item.Item1; }));
                radios.AddContent(6, item.Item2);
                radios.CloseElement();
            }
        }));
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();

        // The mode select and row count input are rendered only while the operation differs from
        // the enum's zero value; otherwise they are left out of the tree entirely.
        if (Parent!.analysisComponent.LimitResultOperation != default)
        {
            builder.OpenElement(50, "div");
            builder.AddAttribute(51, "class", "input-group");
            // This select has no placeholder, so it always shows one of the TopOptionModes
            // entries.
            AddSelect(builder, 52,
                Parent!.analysisComponent.LimitResultMode,
                value => Parent!.analysisComponent.LimitResultMode = value,
                () => Parent!.analysisComponent.LimitResultMode,
                options =>
                {
                    foreach (var mode in TopOptionModes)
                    {
                        AddOption(options, 0, mode.Value, mode.Display);
                    }
                });
            builder.OpenComponent<InputNumber<int>>(53);
            builder.AddComponentParameter(54, "class", "form-control form-control-sm");
            // Passed through to the rendered input as an HTML attribute; nothing in this component
            // checks the bound value against it.
            builder.AddComponentParameter(55, "min", "1");
            builder.AddComponentParameter(56, "Value", Parent!.analysisComponent.LimitRowCount);
            builder.AddComponentParameter(57, "ValueChanged", EventCallback.Factory.Create<int>(this, value => Parent!.analysisComponent.LimitRowCount = value));
            builder.AddComponentParameter(58, "ValueExpression", (Expression<Func<int>>)(() => Parent!.analysisComponent.LimitRowCount));
            builder.CloseComponent();
            builder.CloseElement();
        }

        builder.CloseElement();
    }

    /// <summary>
    /// Looks up localized text by key, so labels and placeholders are given as resource keys such
    /// as "Y Axis".
    /// </summary>
    private string Text(string key) => Loc[key];

    /// <summary>
    /// Renders a form label whose text is the localized value of the given key.
    /// </summary>
    private void AddLabel(RenderTreeBuilder builder, int sequence, string key)
    {
        // The region resets sequence numbering inside, so the fixed 0 to 2 numbers here don't
        // clash with those of the caller or of other helper calls.
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "label");
        builder.AddAttribute(1, "class", "form-label");
        builder.AddContent(2, Text(key));
        builder.CloseElement();
        builder.CloseRegion();
    }

    /// <summary>
    /// Renders a small InputSelect bound to the given value, change callback and expression, with
    /// the options supplied as child content.
    /// </summary>
    private void AddSelect<TValue>(RenderTreeBuilder builder, int sequence, TValue value, Action<TValue> valueChanged,
        Expression<Func<TValue>> valueExpression, RenderFragment childContent, bool? disabled = null)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<InputSelect<TValue>>(0);
        // The disabled parameter is added only when a value is given; in this form only the date
        // grouping select passes one.
        if (disabled.HasValue)
        {
            builder.AddComponentParameter(1, "disabled", disabled.Value);
        }
        builder.AddComponentParameter(2, "class", "form-select form-select-sm");
        builder.AddComponentParameter(3, "Value", value);
        builder.AddComponentParameter(4, "ValueChanged", EventCallback.Factory.Create(this, valueChanged));
        builder.AddComponentParameter(5, "ValueExpression", valueExpression);
        builder.AddComponentParameter(6, "ChildContent", childContent);
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Renders a prompt option whose text is localized from the key and whose value is stored if
    /// the option is picked.
    /// </summary>
    private void AddPlaceholderOption(RenderTreeBuilder builder, int sequence, object value, string key, bool hidden)
    {
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "option");
        builder.AddAttribute(1, "value", value);
        // When hidden, the option is rendered selected and hidden, so it shows as the select's
        // text but doesn't appear in the open list.
        if (hidden)
        {
            builder.AddAttribute(2, "selected");
            builder.AddAttribute(3, "hidden");
        }
        builder.AddContent(4, Text(key));
        builder.CloseElement();
        builder.CloseRegion();
    }

    /// <summary>
    /// Renders one option with a raw value and display text that, unlike the placeholder, is not
    /// localized.
    /// </summary>
    private static void AddOption(RenderTreeBuilder builder, int sequence, object value, string? text)
    {
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "option");
        builder.AddAttribute(1, "value", value);
        builder.AddContent(2, text);
        builder.CloseElement();
        builder.CloseRegion();
    }
}
