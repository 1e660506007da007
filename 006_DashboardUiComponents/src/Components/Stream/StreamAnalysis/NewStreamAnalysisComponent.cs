/*
 * A Blazor component that renders a "New" button and, on click, hands a creation form to a dialog
 * host supplied through cascading delegates. ShowDialog resets the model, passes the Content
 * fragment and a localized title to SetRenderFragment, and then opens the dialog with
 * ToggleDialog. The form binds two display names and a chart type to newStreamAnalysis and calls
 * Submit only when validation passes. Submit stamps the stream id on the DTO and sends it through
 * the consumer. On success it hands the created item to UpdateListItem and closes the dialog;
 * otherwise it shows the returned error message.
 */
using Microsoft.AspNetCore.Components;
using Dashboard.Dto.Localization;
using Microsoft.Extensions.Localization;
using Dashboard.UiComponents.Consumers;
using Dashboard.Dto.ApiResponse;
using System.Collections.Generic;
using System.Linq;
using System;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Components.Forms;
using Newtonsoft.Json;
using Dashboard.Dto;
using Dashboard.Dto.Enums;
using System.Threading.Tasks;
using System.ComponentModel.DataAnnotations;
using System.Timers;
using Dashboard.UiComponents.Components.BaseComponents;
using Microsoft.JSInterop;
using Syncfusion.Blazor.QueryBuilder;
using Dashboard.UiComponents.Helpers;
using Humanizer;
using Dashboard.Dto.AnalysisComponent;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System.Linq.Expressions;

namespace Dashboard.UiComponents.Components.Stream.StreamAnalysis;

/// <summary>
/// The component's own render tree holds only the trigger button; the form is shown wherever the
/// ancestor that supplies SetRenderFragment places it.
/// </summary>
public class NewStreamAnalysisComponent : ComponentBase, INotificationService
{
    [Inject]
    private IStringLocalizer<DashboardResource> Loc { get; set; } = null!;
    [Inject]
    private StreamAnalysisConsumer _streamAnalysisComsumer { get; set; } = null!;

    /// <summary>
    /// The instance the form edits; ShowDialog replaces it each time the dialog opens, so values
    /// from an earlier attempt do not carry over.
    /// </summary>
    private CreateAnalysisComponentDto newStreamAnalysis { get; set; } = new();
    /// <summary>
    /// The list is built once per component instance.
    /// </summary>
    private List<(ChartTypeEnumDto, string)> chartTypes = EnumHelper.GetEnumList<ChartTypeEnumDto>();

    /// <summary>
    /// Copied into the DTO's DynamicStreamId at submit time, so the value current when the form is
    /// submitted is the one sent.
    /// </summary>
    [Parameter]
    public Guid StreamId { get; set; }

    /// <summary>
    /// Called with the created item only after a successful create, and before the dialog is
    /// closed.
    /// </summary>
    [Parameter]
    public Action<AnalysisComponentDto> UpdateListItem { get; set; } = null!;


    [CascadingParameter]
    public Func<string, string, bool, ValueTask<bool>> Confirm { get; set; } = null!;

    [CascadingParameter]
    public Func<UiMessageLevelEnumDto, string, string?, Task> ShowMessage { get; set; } = null!;

    /// <summary>
    /// Submit and ShowDialog call it with true to open the dialog and false to close it.
    /// </summary>
    [CascadingParameter]
    public Action<bool> ToggleDialog { get; set; } = null!;

    /// <summary>
    /// Receives the form fragment and its title; ShowDialog calls it before opening the dialog so
    /// the dialog has content to show.
    /// </summary>
    [CascadingParameter]
    public Action<RenderFragment, string> SetRenderFragment { get; set; } = null!;



    private ChartTypeEnumDto? ChartType { get; set; } = null!;

    /// <summary>
    /// Sequence numbers are fixed literals so the renderer's diff can match the same frames between
    /// renders.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "button");
        builder.AddAttribute(1, "class", "btn btn-primary");
        builder.AddAttribute(2, "type", "submit");
        builder.AddAttribute(3, "id", "button-addon2");
        // Creating the callback with this as receiver makes the component re-render after
        // ShowDialog runs.
        builder.AddAttribute(4, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ShowDialog));
        builder.OpenElement(5, "span");
        builder.AddAttribute(6, "class", "icon");
        builder.OpenComponent<SVGCrud>(7);
        builder.AddComponentParameter(8, "SVGType", SVGCrud.SVGTypeEnum.Pluse);
        builder.CloseComponent();
        builder.CloseElement();
        builder.AddMarkupContent(9, "\r\n    ");
        builder.AddContent(10, Loc["New"]);
        builder.CloseElement();
    }

    /// <summary>
    /// Each read builds a new fragment; its lambdas read the newStreamAnalysis field when the host
    /// renders it, so they use the instance set by the latest ShowDialog.
    /// </summary>
    public RenderFragment Content => builder =>
    {
        builder.OpenComponent<EditForm>(11);
        builder.AddComponentParameter(12, "class", "dashboard-popup-form");
        // A new Model instance gives EditForm a fresh EditContext, which clears validation state
        // left from a previous opening.
        builder.AddComponentParameter(13, "Model", newStreamAnalysis);
        // Submit runs only when the EditContext reports no validation errors, so invalid input
        // never reaches the consumer.
        builder.AddComponentParameter(14, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, Submit));
        builder.AddComponentParameter(15, "ChildContent", (RenderFragment<EditContext>)(context => formBuilder =>
        {
            // Adds the DTO's data-annotation rules to the EditContext; the ValidationMessage
            // components below show the per-field results.
            formBuilder.OpenComponent<DataAnnotationsValidator>(16);
            formBuilder.CloseComponent();

            formBuilder.OpenElement(18, "div");
            formBuilder.AddAttribute(19, "class", "row g-3 mb-1");

            formBuilder.OpenElement(20, "div");
            formBuilder.AddAttribute(21, "class", "col-md-4 col-sm-12 col-group");
            formBuilder.OpenElement(22, "label");
            formBuilder.AddAttribute(23, "class", "form-label");
            formBuilder.AddContent(24, Loc["DisplayNameEn"]);
            formBuilder.CloseElement();
            formBuilder.OpenComponent<InputText>(26);
            formBuilder.AddComponentParameter(27, "class", "form-control ");
            // Value, ValueChanged and ValueExpression together form the expanded two-way binding;
            // ValueExpression identifies the field that validation messages are keyed on.
            formBuilder.AddComponentParameter(28, "Value", newStreamAnalysis.NameEn);
            formBuilder.AddComponentParameter(29, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { newStreamAnalysis.NameEn = value; }));
            formBuilder.AddComponentParameter(30, "ValueExpression", (Expression<Func<string>>)(() => newStreamAnalysis.NameEn));
            formBuilder.CloseComponent();
            formBuilder.OpenComponent<ValidationMessage<string>>(32);
            formBuilder.AddComponentParameter(33, "For", (Expression<Func<string>>)(() => newStreamAnalysis.NameEn));
            formBuilder.CloseComponent();
            formBuilder.CloseElement();

            formBuilder.OpenElement(35, "div");
            formBuilder.AddAttribute(36, "class", "col-md-4 col-sm-12 col-group");
            formBuilder.OpenElement(37, "label");
            formBuilder.AddAttribute(38, "class", "form-label");
            formBuilder.AddContent(39, Loc["DisplayNameAr"]);
            formBuilder.CloseElement();
            formBuilder.OpenComponent<InputText>(41);
            formBuilder.AddComponentParameter(42, "class", "form-control ");
            formBuilder.AddComponentParameter(43, "Value", newStreamAnalysis.NameAr);
            formBuilder.AddComponentParameter(44, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { newStreamAnalysis.NameAr = value; }));
            formBuilder.AddComponentParameter(45, "ValueExpression", (Expression<Func<string>>)(() => newStreamAnalysis.NameAr));
            formBuilder.CloseComponent();
            formBuilder.OpenComponent<ValidationMessage<string>>(47);
            formBuilder.AddComponentParameter(48, "For", (Expression<Func<string>>)(() => newStreamAnalysis.NameAr));
            formBuilder.CloseComponent();
            formBuilder.CloseElement();

            formBuilder.OpenElement(50, "div");
            formBuilder.AddAttribute(51, "class", "col-md-4 col-sm-12 col-group");
            formBuilder.OpenElement(52, "label");
            formBuilder.AddAttribute(53, "class", "form-label");
            formBuilder.AddContent(54, Loc["Chart Type"]);
            formBuilder.CloseElement();
            formBuilder.OpenComponent<InputSelect<ChartTypeEnumDto>>(56);
            formBuilder.AddComponentParameter(57, "class", "form-select form-control");
            formBuilder.AddComponentParameter(58, "Value", newStreamAnalysis.ChartType);
            formBuilder.AddComponentParameter(59, "ValueChanged", EventCallback.Factory.Create<ChartTypeEnumDto>(this, value => { newStreamAnalysis.ChartType = value; }));
            formBuilder.AddComponentParameter(60, "ValueExpression", (Expression<Func<ChartTypeEnumDto>>)(() => newStreamAnalysis.ChartType));
            formBuilder.AddComponentParameter(61, "ChildContent", (RenderFragment)(optionsBuilder =>
            {
                optionsBuilder.OpenElement(62, "option");
                // Placeholder option: selected and hidden, so it shows as a prompt but cannot be
                // picked again from the list; "0" parses to the enum member with numeric value 0.
                optionsBuilder.AddAttribute(63, "value", "0");
                optionsBuilder.AddAttribute(64, "selected");
                optionsBuilder.AddAttribute(65, "hidden");
                optionsBuilder.AddContent(66, Loc["Choose a type"]);
                optionsBuilder.CloseElement();
                // One option per chartTypes entry: Item1, the enum value, becomes the value
                // attribute and Item2 the visible text.
                foreach (var item in chartTypes)
                {
                    // Reusing sequence numbers 67 to 69 on every loop pass is allowed because each
                    // pass emits the same frame structure.
                    optionsBuilder.OpenElement(67, "option");
                    optionsBuilder.AddAttribute(68, "value", item.Item1);
                    optionsBuilder.AddContent(69, item.Item2);
                    optionsBuilder.CloseElement();
                }
            }));
            formBuilder.CloseComponent();
            formBuilder.OpenComponent<ValidationMessage<ChartTypeEnumDto>>(71);
            formBuilder.AddComponentParameter(72, "For", (Expression<Func<ChartTypeEnumDto>>)(() => newStreamAnalysis.ChartType));
            formBuilder.CloseComponent();
            formBuilder.CloseElement();

            formBuilder.CloseElement();

            // Being inside the EditForm, this submit button triggers validation and then
            // OnValidSubmit.
            formBuilder.OpenElement(74, "button");
            formBuilder.AddAttribute(75, "class", "btn  btn-primary float-end");
            formBuilder.AddAttribute(76, "type", "submit");
            formBuilder.AddAttribute(77, "id", "button-addon2");
            formBuilder.OpenElement(78, "span");
            formBuilder.AddAttribute(79, "class", "icon");
            formBuilder.OpenComponent<SVGCrud>(80);
            formBuilder.AddComponentParameter(81, "SVGType", SVGCrud.SVGTypeEnum.Save);
            formBuilder.CloseComponent();
            formBuilder.CloseElement();
            formBuilder.AddContent(82, Loc["Submit"]);
            formBuilder.CloseElement();
        }));
        builder.CloseComponent();
    };




    private async Task Submit()
    {
        // The in-progress notice is raised before the request and is not awaited, so the call
        // below starts right away.
        ShowMessage(UiMessageLevelEnumDto.ShowInProgress, "", null);

        // The stream id is set here rather than by the form, so the user never edits it.
        newStreamAnalysis.DynamicStreamId = StreamId;
        var result = await _streamAnalysisComsumer.CreateAnalysisComponent(newStreamAnalysis);

        if (result.Success)
        {
            ShowMessage(UiMessageLevelEnumDto.Success, Loc["AnalysisCreated"], null);
            // The list is updated before the dialog closes, so the new item is already present
            // when the dialog disappears.
            UpdateListItem(result.Data);

            ToggleDialog(false);
        }
        else
        {
            // The dialog stays open on failure, so the user can correct the input and submit
            // again.
            ShowMessage(UiMessageLevelEnumDto.Error, result.ErrorMessage, null);
        }
    }

    private void ShowDialog()
    {
        // Resetting before SetRenderFragment ensures the fragment and the new EditForm bind to the
        // empty instance.
        newStreamAnalysis = new CreateAnalysisComponentDto();

        // Content must be set before ToggleDialog(true) so the dialog does not open empty.
        SetRenderFragment(Content, Loc["AddNewAnalysis"]);
        ToggleDialog(true);
    }
}
