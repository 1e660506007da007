/*
 * Shows one stream's analysis charts in a grid of one, two or four slots and lets the user fill
 * empty slots from a dialog. The slots are the AnalysisComponentIds list, padded to four entries
 * at startup, where Guid.Empty marks a free slot. Only the first selectedLayout.Key entries are
 * drawn, each as a StreamAnalysisChartComponent or an add button. The add button opens a dialog
 * whose three panels create a new analysis, pick an existing one, or duplicate one, and each puts
 * the resulting id into the first free slot. Closing a chart frees its slot again, and the page
 * stays behind a loader until the stream's name has loaded.
 */
using System.Linq.Expressions;
using Dashboard.Dto.Enums;
using Dashboard.UiComponents.Components.BaseComponents;
using Dashboard.UiComponents.Components.Loader;
using Dashboard.UiComponents.Consumers;
using Dashboard.UiComponents.Helpers;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Dashboard.Dto.AnalysisComponent;
using Dashboard.Dto.DynamicStream;
using Dashboard.Dto.Localization;

namespace Dashboard.UiComponents.Components.Stream.StreamAnalysis
{
    public class StreamAnalysisDetailsComponent : ComponentBase, INotificationService
    {
        [Inject]
        IStringLocalizer<DashboardResource> Loc { get; set; }

        [Inject]
        IJSRuntime _js {  get; set; }
        [Inject]
        StreamAnalysisConsumer _streamAnalysisComsumer { get; set; }

        [Inject]
        StreamConsumer _streamConsumer { get; set; }
        /// <summary>
        /// Bootstrap column classes given to every slot. SetCardWidth sets them from the slot
        /// count, and the default matches the one-slot layout.
        /// </summary>
        private string cardWidthClass { get; set; } = "col-12";

        /// <summary>
        /// Maps each allowed slot count to the localization key of its label in the layout select.
        /// The keys are also the only counts OnInitializedAsync and SelectedLayoutChanged can
        /// choose.
        /// </summary>
        Dictionary<int, string> layouts = new Dictionary<int, string>() { { 1, "One" }, { 2, "Two" }, { 4, "Four" } };

        /// <summary>
        /// Slot list shared with the parent. OnInitializedAsync appends the Guid.Empty padding to
        /// this same list object, so every index from 0 to 3 can be read and written afterwards.
        /// </summary>
        [Parameter]
        public List<Guid> AnalysisComponentIds { get; set; }

        [Parameter]
        public Guid StreamId { get; set; }

        [Parameter]
        public EventCallback<AnalysisComponentDto>? UpdateListItem { get; set; }

        [Parameter]
        public RenderFragment BackNavigation { get; set; }


        [CascadingParameter]
        public Func<string, string, bool, ValueTask<bool>>? Confirm { get; set; }

        [CascadingParameter]
        public Func<UiMessageLevelEnumDto, string, string?, Task>? ShowMessage { get; set; }

        [CascadingParameter]
        public Action<bool>? ToggleDialog { get; set; }

        [CascadingParameter]
        public Action<RenderFragment, string>? SetRenderFragment { get; set; }

        /// <summary>
        /// Current layout entry; its Key is the number of visible slots. Until OnInitializedAsync
        /// sets it, the default Key of 0 makes BuildPage draw no slots.
        /// </summary>
        KeyValuePair<int, string> selectedLayout { get; set; }

        /// <summary>
        /// Analyses of the stream, loaded each time the dialog opens. Null makes both dialog
        /// selects show a loading placeholder instead.
        /// </summary>
        List<AnalysisComponentDto> streamAnalyses { get; set; }

        /// <summary>
        /// Id of the analysis picked in the "existing" select, as a string. Empty keeps the
        /// add-existing button disabled.
        /// </summary>
        string selectedAnalysis { get; set; }
        private bool isLoading { get; set; } = true;

        /// <summary>
        /// Pairs of chart type value and the text shown for it in the new-analysis chart type
        /// select.
        /// </summary>
        List<(ChartTypeEnumDto, string)> chartTypes { get; set; } = EnumHelper.GetEnumList<ChartTypeEnumDto>();

        CreateAnalysisComponentDto newStreamAnalysis { get; set; } = new CreateAnalysisComponentDto();

        DuplicateAnalysisComponentDto duplicateStreamAnalysis { get; set; } = new DuplicateAnalysisComponentDto();

        /// <summary>
        /// Stream name shown in the header. While it is null or empty the loader stays on, so a
        /// failed load in LoadStreamInformation leaves the page in its loading state.
        /// </summary>
        string? DynamicStreamName;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<LoaderBaseComponent>(0);
            // The loader is driven by the stream name rather than isLoading.
            builder.AddComponentParameter(1, "IsLoading", string.IsNullOrEmpty(DynamicStreamName));
            builder.AddComponentParameter(2, "ChildContent", (RenderFragment)BuildPage);
            builder.CloseComponent();
        }

        private void BuildPage(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "page-header d-flex justify-content-between align-items-center");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "d-flex gap-2 align-items-center");
            // The back link is optional and is left out when the parent passes none.
            if (BackNavigation != null)
            {
                builder.AddContent(4, BackNavigation);
            }
            builder.OpenElement(5, "h3");
            builder.AddAttribute(6, "class", "page-headline");
            builder.AddContent(7, DynamicStreamName);
            builder.OpenElement(8, "span");
            builder.AddAttribute(9, "class", "active-page");
            builder.AddContent(10, Loc["AnalysisChart"].Value);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "class", "action-btn-list ");
            builder.OpenElement(13, "label");
            builder.AddAttribute(14, "class", "text-nowrap");
            builder.AddAttribute(15, "for", "floatingLayout");
            builder.AddContent(16, Loc["Layout"].Value);
            builder.CloseElement();
            builder.OpenElement(17, "select");
            builder.AddAttribute(18, "class", "form-select form-select-sm form-control d-inline");
            builder.AddAttribute(19, "id", "floatingLayout");
            // The select has no two-way binding. Each option's selected attribute is recomputed
            // from selectedLayout on every render instead.
            builder.AddAttribute(20, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, SelectedLayoutChanged));
            foreach (var layout in layouts)
            {
                builder.OpenElement(21, "option");
                builder.AddAttribute(22, "selected", layout.Key == selectedLayout.Key);
                builder.AddAttribute(23, "value", layout.Key);
                builder.AddContent(24, Loc[layout.Value].Value);
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(25, "div");
            builder.AddAttribute(26, "class", "page-body");
            builder.OpenElement(27, "div");
            builder.AddAttribute(28, "class", "row g-2");
            // Draws only the visible slots. Hidden slots beyond the layout keep their ids and are
            // not rendered.
            for (int i = 0; i < selectedLayout.Key; i++)
            {
                builder.OpenElement(29, "div");
                builder.AddAttribute(30, "class", "mb-1 " + cardWidthClass);
                // A filled slot gets a chart. Its Close callback frees the slot through
                // CloseAnalysis, and UpdateListItem is passed on as its Updated callback.
                if (AnalysisComponentIds[i] != Guid.Empty)
                {
                    builder.OpenComponent<StreamAnalysisChartComponent>(31);
                    builder.AddComponentParameter(32, "Updated", UpdateListItem);
                    builder.AddComponentParameter(33, "Close", new Action<Guid>(CloseAnalysis));
                    builder.AddComponentParameter(34, "AnalysisComponentId", AnalysisComponentIds[i]);
                    builder.CloseComponent();
                }
                else
                {
                    builder.OpenElement(35, "div");
                    builder.AddAttribute(36, "class", "analysis-component-card");
                    builder.OpenElement(37, "button");
                    builder.AddAttribute(38, "class", "btn btn-primary ");
                    builder.AddAttribute(39, "type", "button");
                    // Any empty slot's button opens the same dialog. The result goes into the
                    // first empty slot, not necessarily the one whose button was clicked.
                    builder.AddAttribute(40, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, showNewAnalysisDialog));
                    builder.AddContent(41, Loc["AddAnalysis"].Value);
                    builder.CloseElement();
                    builder.CloseElement();
                }
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();
        }

        protected override async Task OnInitializedAsync()
        {
            // The stream name is fetched first. Until the lines below run, selectedLayout still
            // has Key 0, so any render in between draws no slots.
            await LoadStreamInformation();
            // Chooses the smallest layout that can show every passed id. For example, 3 ids give
            // the 4-slot layout and 0 ids give 1. With more than 4 ids no entry matches and First
            // throws InvalidOperationException.
            selectedLayout = layouts.First(x => x.Key >= AnalysisComponentIds.Count);
            SetCardWidth(selectedLayout.Key);
            // Pads the list to four entries so that later indexing by slot position and layout
            // changes never run past its end.
            for (int i = AnalysisComponentIds.Count; i < 4; i++)
            {
                AnalysisComponentIds.Add(Guid.Empty);
            }
        }


        /// <summary>
        /// Opens the dialog before the analyses are fetched. Each opening starts with cleared
        /// selections and new, empty models for the create and duplicate forms.
        /// </summary>
        async Task showNewAnalysisDialog()
        {
            selectedAnalysis = string.Empty;
            newStreamAnalysis = new CreateAnalysisComponentDto();
            duplicateStreamAnalysis = new DuplicateAnalysisComponentDto();
            SetRenderFragment(Content, Loc["NewStreamAnalysis"]);
            ToggleDialog(true);
            // The list is reloaded on every opening. Until the reply arrives the dialog shows
            // whatever streamAnalyses held before, which is the loading placeholder when it is
            // null.
            var analysisResponse = await _streamAnalysisComsumer.GetStreamAnalysisByStreamId(StreamId);
            if (analysisResponse.Success)
            {
                streamAnalyses = analysisResponse.Data;
            }
            else
            {
                // On failure the list is set to null, so the dialog keeps showing its loading
                // placeholders while the error message is shown.
                streamAnalyses = null;
                ShowMessage(UiMessageLevelEnumDto.Error, analysisResponse.ErrorMessage, null);
                return;
            }
            // Hands the dialog content over again once the list is set, the same way the
            // existing-analysis select's change handler does. This lets the dialog pick up the
            // loaded list.
            SetRenderFragment(Content, Loc["NewStreamAnalysis"]); ;
        }

        /// <summary>
        /// Runs only after the EditForm has validated newStreamAnalysis through its
        /// DataAnnotationsValidator.
        /// </summary>
        async Task AddNewAnalysis()
        {
            ShowMessage(UiMessageLevelEnumDto.ShowInProgress, "", null);
            // The stream id is not part of the form and is set just before sending.
            newStreamAnalysis.DynamicStreamId = StreamId;
            var ret = await _streamAnalysisComsumer.CreateAnalysisComponent(newStreamAnalysis);
            if (ret.Success)
            {
                ShowMessage(UiMessageLevelEnumDto.Success, Loc["AnalysisCreated"], null);
                if (UpdateListItem.HasValue)
                {
                    // Lets the parent add the created analysis to its own list before this
                    // component updates its slots.
                    await UpdateListItem.Value.InvokeAsync(ret.Data);
                }
                // The button that opened the dialog sits in an empty visible slot, and visible
                // slots come first in the list. So the first empty index found here is a visible
                // slot. For example, with slots [A, empty, C, empty] and two visible, index 1 is
                // filled.
                var index = AnalysisComponentIds.FindIndex(x => x == Guid.Empty);
                AnalysisComponentIds[index] = ret.Data.Id;
                ToggleDialog(false);
                StateHasChanged();
            }
            else
            {
                ShowMessage(UiMessageLevelEnumDto.Error, ret.ErrorMessage, null);
            }
        }

        /// <summary>
        /// Duplicates the analysis chosen in the duplicate form, under the names entered there, and
        /// places the copy in the first empty slot. The steps are the same as in AddNewAnalysis.
        /// </summary>
        async Task AddDuplicateAnalysis()
        {
            ShowMessage(UiMessageLevelEnumDto.ShowInProgress, "", null);
            newStreamAnalysis.DynamicStreamId = StreamId;
            var ret = await _streamAnalysisComsumer.DuplicateAnalysisComponent(duplicateStreamAnalysis);
            if (ret.Success)
            {
                ShowMessage(UiMessageLevelEnumDto.Success, Loc["AnalysisDuplicated"], null);
                if (UpdateListItem.HasValue)
                {
                    await UpdateListItem.Value.InvokeAsync(ret.Data);
                }
                ToggleDialog(false);
                var index = AnalysisComponentIds.FindIndex(x => x == Guid.Empty);
                AnalysisComponentIds[index] = ret.Data.Id;
                StateHasChanged();
            }
            else
            {
                ShowMessage(UiMessageLevelEnumDto.Error, ret.ErrorMessage, null);
            }
        }
        /// <summary>
        /// Uses an analysis that already exists, so there is no server call. Its id is written
        /// straight into the first empty slot.
        /// </summary>
        void AddExistingAnalysis()
        {
            ToggleDialog(false);
            var index = AnalysisComponentIds.FindIndex(x => x == Guid.Empty);
            // selectedAnalysis comes from an option value built from an analysis Id. The add
            // button is disabled while it is blank, so the string is normally a Guid.
            AnalysisComponentIds[index] = Guid.Parse(selectedAnalysis);
            StateHasChanged();
        }

        /// <summary>
        /// Called by a chart's Close callback. It frees the first slot holding that id and leaves
        /// the order of the other slots unchanged.
        /// </summary>
        void CloseAnalysis(Guid Id)
        {
            var index = AnalysisComponentIds.FindIndex(x => x == Id);
            AnalysisComponentIds[index] = Guid.Empty;
            StateHasChanged();
        }

        void SelectedLayoutChanged(ChangeEventArgs args)
        {
            // The option values are the layout keys, so the parsed value always matches one entry
            // when the event comes from this select.
            var selectedLayout_ = layouts.First(x => x.Key == int.Parse(args.Value.ToString()));
            //Empty the slots that are shown when the layout is increasing
            for (int i = selectedLayout_.Key < selectedLayout.Key ? selectedLayout_.Key : selectedLayout.Key; i < selectedLayout_.Key; i++)
            {
                AnalysisComponentIds[i] = Guid.Empty;
            }
            SetCardWidth(selectedLayout_.Key);
            selectedLayout = selectedLayout_;
            StateHasChanged();
        }

        /// <summary>
        /// 1 gives full width. 2 and 4 give half width on large screens, which makes 4 a two-by-two
        /// grid. Any other count leaves the previous class.
        /// </summary>
        private void SetCardWidth(int NumberOfCards)
        {
            switch (NumberOfCards)
            {
                case 1:
                    cardWidthClass = "col-12";
                    break;
                case 2:
                    cardWidthClass = "col-lg-6 col-12";
                    break;
                case 4:
                    cardWidthClass = "col-lg-6 col-12";
                    break;
            }
        }

        /// <summary>
        /// Returns the BuildContent method itself, so each render of the dialog reads the current
        /// fields rather than a snapshot from when Content was passed.
        /// </summary>
        public RenderFragment Content
        {
            get
            {
                return BuildContent;
            }
        }

        /// <summary>
        /// Builds the dialog body in three columns: a form that creates an analysis, a select that
        /// adds an existing one, and a form that duplicates one.
        /// </summary>
        private void BuildContent(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "row g-3");

            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "col-lg-4 col-12 col-group ");
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "dashed-item");
            builder.OpenComponent<EditForm>(6);
            builder.AddComponentParameter(7, "Model", newStreamAnalysis);
            builder.AddComponentParameter(8, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, AddNewAnalysis));
            // The form's child content ignores the EditContext and always renders the same
            // new-analysis fields.
            builder.AddComponentParameter(9, "ChildContent", (RenderFragment<EditContext>)(context => BuildNewAnalysisForm));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "class", "col-lg-4 col-12 col-group  justify-content-end  align-self-stretch d-flex flex-column");
            builder.OpenElement(12, "div");
            builder.AddAttribute(13, "class", "dashed-item  justify-content-end  align-self-stretch d-flex flex-column");
            builder.OpenElement(14, "label");
            builder.AddAttribute(15, "class", "form-label");
            builder.AddContent(16, Loc["AddExistingAnalysis"].Value);
            builder.CloseElement();
            builder.OpenElement(17, "div");
            builder.AddAttribute(18, "class", "row   flex-column  justify-content-between g-3");
            // Shows a disabled loading button until the analyses list is set.
            if (streamAnalyses == null)
            {
                builder.AddMarkupContent(19, "<div class=\"col-12\"><button class=\"btn  w-100\" type=\"button\" disabled><span class=\"spinner-border spinner-border-sm\" role=\"status\" aria-hidden=\"true\"></span>\r\n                                    Loading...\r\n                                </button></div>");
            }
            else
            {
                builder.OpenElement(20, "div");
                builder.AddAttribute(21, "class", "col-12");
                builder.OpenElement(22, "select");
                builder.AddAttribute(23, "class", "form-select form-select-sm");
                builder.AddAttribute(24, "value", selectedAnalysis);
                // Works like @bind. The binder writes the picked value into selectedAnalysis, and
                // the content is handed over again so the add-existing button's disabled state
                // reflects the new choice.
                builder.AddAttribute(25, "onchange", EventCallback.Factory.CreateBinder(this, (string value) =>
                {
                    selectedAnalysis = value;
                    SetRenderFragment(Content, Loc["NewStreamAnalysis"]);
                }, selectedAnalysis));
                // Marks the value attribute as updated by the onchange event, as a two-way binding
                // does.
                builder.SetUpdatesAttributeName("value");
                builder.OpenElement(26, "option");
                // A hidden placeholder with an empty value, so the select shows the prompt while
                // selectedAnalysis is empty.
                builder.AddAttribute(27, "value", string.Empty);
                builder.AddAttribute(28, "hidden");
                builder.AddContent(29, Loc["ChooseAnalysis"].Value);
                builder.CloseElement();
                // Offers only analyses whose id is not already in any slot, hidden slots included.
                foreach (var item in GetUniqeAnalysis())
                {
                    builder.OpenElement(30, "option");
                    builder.AddAttribute(31, "value", item.Id.ToString());
                    builder.AddContent(32, item.Name);
                    builder.CloseElement();
                }
                builder.CloseElement();
                builder.CloseElement();
            }
            builder.OpenElement(33, "div");
            builder.AddAttribute(34, "class", "col-12");
            builder.OpenElement(35, "div");
            builder.AddAttribute(36, "class", "d-grid");
            builder.OpenElement(37, "button");
            builder.AddAttribute(38, "type", "button");
            // Enabled only once an analysis has been picked in the select above.
            builder.AddAttribute(39, "disabled", string.IsNullOrWhiteSpace(selectedAnalysis));
            builder.AddAttribute(40, "class", "btn  btn-primary w-100");
            builder.AddAttribute(41, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, AddExistingAnalysis));
            AddIcon(builder, 42, SVGCrud.SVGTypeEnum.Pluse);
            builder.AddContent(43, Loc["AddExistingAnalysis"].Value);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(44, "div");
            builder.AddAttribute(45, "class", "col-lg-4 col-12 col-group");
            builder.OpenComponent<EditForm>(46);
            builder.AddComponentParameter(47, "Model", duplicateStreamAnalysis);
            builder.AddComponentParameter(48, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, AddDuplicateAnalysis));
            // The duplicate form validates duplicateStreamAnalysis, and a valid submit calls
            // AddDuplicateAnalysis.
            builder.AddComponentParameter(49, "ChildContent", (RenderFragment<EditContext>)(context => BuildDuplicateAnalysisForm));
            builder.CloseComponent();
            builder.CloseElement();

            builder.CloseElement();
        }

        private void BuildNewAnalysisForm(RenderTreeBuilder builder)
        {
            // Validates the model's data annotations when the form is submitted. Together with the
            // ValidationMessage components, this keeps OnValidSubmit from firing on invalid input.
            builder.OpenComponent<DataAnnotationsValidator>(0);
            builder.CloseComponent();
            builder.OpenElement(1, "label");
            builder.AddAttribute(2, "class", "form-label");
            builder.AddContent(3, Loc["NewStreamAnalysis"].Value);
            builder.CloseElement();
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "row g-3");
            AddTextInput(builder, 6, Loc["DisplayNameEn"], newStreamAnalysis.NameEn, value => newStreamAnalysis.NameEn = value, () => newStreamAnalysis.NameEn);
            AddTextInput(builder, 7, Loc["DisplayNameAr"], newStreamAnalysis.NameAr, value => newStreamAnalysis.NameAr = value, () => newStreamAnalysis.NameAr);
            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", "col-md-12 col-sm-12 col-group");
            builder.OpenComponent<InputSelect<ChartTypeEnumDto>>(10);
            builder.AddComponentParameter(11, "class", "form-select form-select-sm");
            builder.AddComponentParameter(12, "Value", newStreamAnalysis.ChartType);
            // Value, ValueChanged and ValueExpression together form the two-way binding
            // InputSelect needs. The expression also tells validation which field the input
            // belongs to.
            builder.AddComponentParameter(13, "ValueChanged", EventCallback.Factory.Create<ChartTypeEnumDto>(this, value => newStreamAnalysis.ChartType = value));
            builder.AddComponentParameter(14, "ValueExpression", (Expression<Func<ChartTypeEnumDto>>)(() => newStreamAnalysis.ChartType));
            builder.AddComponentParameter(15, "ChildContent", (RenderFragment)(optionsBuilder =>
            {
                optionsBuilder.OpenElement(0, "option");
                // A hidden placeholder that is selected at first and has the value 0, so the
                // prompt shows until a chart type is chosen.
                optionsBuilder.AddAttribute(1, "value", "0");
                optionsBuilder.AddAttribute(2, "selected");
                optionsBuilder.AddAttribute(3, "hidden");
                optionsBuilder.AddContent(4, Loc["Chart Type"].Value);
                optionsBuilder.CloseElement();
                foreach (var type in chartTypes)
                {
                    optionsBuilder.OpenElement(5, "option");
                    optionsBuilder.AddAttribute(6, "value", type.Item1);
                    optionsBuilder.AddContent(7, type.Item2);
                    optionsBuilder.CloseElement();
                }
            }));
            builder.CloseComponent();
            AddValidationMessage(builder, 16, () => newStreamAnalysis.ChartType);
            builder.CloseElement();

            builder.OpenElement(17, "div");
            builder.AddAttribute(18, "class", "col-12 text-center col-group");
            builder.OpenElement(19, "div");
            builder.AddAttribute(20, "class", "d-grid");
            builder.OpenElement(21, "button");
            builder.AddAttribute(22, "class", "btn  btn-primary");
            builder.AddAttribute(23, "type", "submit");
            builder.AddAttribute(24, "id", "button-addon2");
            AddIcon(builder, 25, SVGCrud.SVGTypeEnum.Pluse);
            builder.AddContent(26, Loc["AddNewAnalysis"].Value);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Fields for the copy's names and a select of the analysis to duplicate. The select
        /// appears only after the list has loaded.
        /// </summary>
        private void BuildDuplicateAnalysisForm(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DataAnnotationsValidator>(0);
            builder.CloseComponent();
            builder.OpenElement(1, "label");
            builder.AddAttribute(2, "class", "form-label");
            builder.AddContent(3, Loc["DuplicateAnalysis"].Value);
            builder.CloseElement();
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "row g-3");
            AddTextInput(builder, 6, Loc["DisplayNameEn"], duplicateStreamAnalysis.NameEn, value => duplicateStreamAnalysis.NameEn = value, () => duplicateStreamAnalysis.NameEn);
            AddTextInput(builder, 7, Loc["DisplayNameAr"], duplicateStreamAnalysis.NameAr, value => duplicateStreamAnalysis.NameAr = value, () => duplicateStreamAnalysis.NameAr);
            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", "col-md-12 col-sm-12 col-group");
            if (streamAnalyses == null)
            {
                builder.AddMarkupContent(10, "<button class=\"btn  w-100\" type=\"button\" disabled><span class=\"spinner-border spinner-border-sm\" role=\"status\" aria-hidden=\"true\"></span>\r\n                                    Loading...\r\n                                </button>");
            }
            else
            {
                builder.OpenComponent<InputSelect<Guid>>(11);
                builder.AddComponentParameter(12, "class", "form-select form-select-sm");
                builder.AddComponentParameter(13, "Value", duplicateStreamAnalysis.ComponentId);
                builder.AddComponentParameter(14, "ValueChanged", EventCallback.Factory.Create<Guid>(this, value => duplicateStreamAnalysis.ComponentId = value));
                builder.AddComponentParameter(15, "ValueExpression", (Expression<Func<Guid>>)(() => duplicateStreamAnalysis.ComponentId));
                builder.AddComponentParameter(16, "ChildContent", (RenderFragment)(optionsBuilder =>
                {
                    optionsBuilder.OpenElement(0, "option");
                    // The hidden placeholder carries Guid.Empty, the same value a fresh
                    // DuplicateAnalysisComponentDto's ComponentId starts with, so the prompt shows
                    // at first.
                    optionsBuilder.AddAttribute(1, "value", Guid.Empty);
                    optionsBuilder.AddAttribute(2, "hidden");
                    optionsBuilder.AddContent(3, Loc["ChooseAnalysis"].Value);
                    optionsBuilder.CloseElement();
                    // Lists every analysis of the stream, including those already on the page,
                    // because a copy creates a new id.
                    foreach (var item in streamAnalyses)
                    {
                        optionsBuilder.OpenElement(4, "option");
                        optionsBuilder.AddAttribute(5, "value", item.Id);
                        optionsBuilder.AddContent(6, item.Name);
                        optionsBuilder.CloseElement();
                    }
                }));
                builder.CloseComponent();
                AddValidationMessage(builder, 17, () => duplicateStreamAnalysis.ComponentId);
            }
            builder.CloseElement();

            builder.OpenElement(18, "div");
            builder.AddAttribute(19, "class", "col-12 text-center col-group");
            builder.OpenElement(20, "button");
            builder.AddAttribute(21, "class", "btn  btn-primary w-100");
            builder.AddAttribute(22, "type", "submit");
            builder.AddAttribute(23, "id", "button-addon2");
            AddIcon(builder, 24, SVGCrud.SVGTypeEnum.Copy);
            builder.AddContent(25, Loc["DuplicateAnalysis"].Value);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Adds one half-width InputText column with its validation message. The region gives the
        /// helper its own sequence numbers starting at 0, so it can be called repeatedly from one
        /// builder.
        /// </summary>
        private void AddTextInput(RenderTreeBuilder builder, int sequence, string placeholder, string value, Action<string> setValue, Expression<Func<string>> valueExpression)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "col-md-6 col-sm-12 col-group");
            builder.OpenComponent<InputText>(2);
            builder.AddComponentParameter(3, "class", "form-control ");
            builder.AddComponentParameter(4, "placeholder", placeholder);
            builder.AddComponentParameter(5, "Value", value);
            // Builds the ValueChanged callback from the setter delegate, so typed text is written
            // into the model field named by valueExpression.
            builder.AddComponentParameter(6, "ValueChanged", EventCallback.Factory.Create(this, setValue));
            builder.AddComponentParameter(7, "ValueExpression", valueExpression);
            builder.CloseComponent();
            AddValidationMessage(builder, 8, valueExpression);
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Adds a ValidationMessage for the field named by the expression. The region keeps its
        /// sequence numbers apart from the caller's.
        /// </summary>
        private static void AddValidationMessage<TValue>(RenderTreeBuilder builder, int sequence, Expression<Func<TValue>> field)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<ValidationMessage<TValue>>(0);
            builder.AddComponentParameter(1, "For", field);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Adds the given SVGCrud icon inside a span, using its own region for sequence numbers.
        /// </summary>
        private static void AddIcon(RenderTreeBuilder builder, int sequence, SVGCrud.SVGTypeEnum type)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "span");
            builder.AddAttribute(1, "class", "icon");
            builder.OpenComponent<SVGCrud>(2);
            builder.AddComponentParameter(3, "SVGType", type);
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseRegion();
        }


        /// <summary>
        /// Returns the analyses not present in any slot. It is called only once streamAnalyses has
        /// been checked to be non-null.
        /// </summary>
        List<AnalysisComponentDto> GetUniqeAnalysis()
        {
            return streamAnalyses.Where(x => !AnalysisComponentIds.Contains(x.Id)).ToList();
        }


        /// <summary>
        /// Fetches the stream's minimal data only to show its name in the header and to end the
        /// loader state.
        /// </summary>
        private async Task LoadStreamInformation()
        {
            var streamInfo = await _streamConsumer.GetStreamsMinimalById(StreamId);
            if (streamInfo.Success)
            {
                DynamicStreamName = streamInfo.Data.StreamName;
            }
            else
            {
                DynamicStreamName = null;
                ShowMessage(UiMessageLevelEnumDto.Error, streamInfo.ErrorMessage, null);
            }
        }
    }
}
