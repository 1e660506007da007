/*
 * Shows the analyses attached to one stream as a selectable table and lets the user open, add or
 * delete them. On initialization two consumer calls run concurrently: one fetches the stream's
 * name for the header and one fetches its analysis list. The loader stays in its loading state
 * until both finish. The render tree reads the list, the name and the set of ticked ids, while the
 * event handlers change those same fields and call StateHasChanged to redraw. Opening hands the
 * stream id and analysis ids to the parent through OpenAnalysisComponents, and new or edited
 * analyses arrive from the child NewStreamAnalysisComponent through UpdateStreamAnalysisList.
 */
using Dashboard.Dto.Localization;
using Dashboard.Dto.DynamicStream;
using Dashboard.Dto.Enums;
using Dashboard.UiComponents.Consumers;
using Dashboard.UiComponents.Components.BaseComponents;
using Dashboard.UiComponents.Components.Loader;
using Dashboard.UiComponents.Helpers;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Dashboard.Dto.AnalysisComponent;

namespace Dashboard.UiComponents.Components.Stream.StreamAnalysis
{
    public class StreamAnalysisComponent : ComponentBase, INotificationService
    {
        [Parameter] public Guid DynamicStreamId { get; set; }
        /// <summary>
        /// Must be supplied by the parent, since both open paths invoke it directly with the stream
        /// id and the analysis ids to open.
        /// </summary>
        [Parameter] public Action<OpenAnalysisComponentsDto> OpenAnalysisComponents { get; set; }
        [Parameter] public RenderFragment BackNavigation { get; set; }
        /// <summary>
        /// Comes from an ancestor; DeleteStreamAnalysis passes a localized title, a localized
        /// message and true, and deletes only when the returned task yields true.
        /// </summary>
        [CascadingParameter] public Func<string, string, bool, ValueTask<bool>> Confirm { get; set; }
        /// <summary>
        /// Comes from an ancestor; every call in this component passes a level, a message text and
        /// null as the last argument.
        /// </summary>
        [CascadingParameter] public Func<UiMessageLevelEnumDto, string, string, Task> ShowMessage { get; set; }
        [Inject] private IStringLocalizer<DashboardResource> Loc { get; set; }
        [Inject] private StreamConsumer _streamConsumer { get; set; }
        [Inject] private StreamAnalysisConsumer _streamAnalysisConsumer { get; set; }
        /// <summary>
        /// Null until the load finishes, and null again after a failed load. While it is null,
        /// neither header nor table is rendered.
        /// </summary>
        private List<AnalysisComponentDto> streamAnalyses { get; set; }
        private StreamAnalysisDetailsComponent streamAnalysisDetails { get; set; }
        private string DynamicStreamName;
        private bool isLoading { get; set; } = true;
        /// <summary>
        /// Ids of ticked rows, in the order they were ticked. It drives the checkbox states, the
        /// disabled state of the open-selected button and the ids passed to OpenAnalysisComponents.
        /// </summary>
        private List<Guid> checkedAnalysisIds { get; set; } = new List<Guid>();

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // All page content is the loader's child content, and the loader receives isLoading,
            // which stays true until OnInitializedAsync has finished both loads.
            builder.OpenComponent<LoaderBaseComponent>(0);
            builder.AddComponentParameter(1, "IsLoading", isLoading);
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(content =>
            {
                // A failed list load leaves streamAnalyses null, so nothing is shown here; an
                // empty list still renders the header and an empty table body.
                if (streamAnalyses == null)
                    return;

                content.OpenElement(3, "div");
                content.AddAttribute(4, "class", "page-header d-flex justify-content-between align-items-center");
                content.OpenElement(5, "div");
                content.AddAttribute(6, "class", "d-flex gap-1 align-items-center");
                content.OpenElement(7, "div");
                content.AddAttribute(8, "class", "d-flex gap-2 align-items-center");
                // Optional: without a back fragment the header starts directly with the stream
                // name.
                if (BackNavigation != null)
                {
                    content.AddContent(9, BackNavigation);
                }
                content.OpenElement(10, "h3");
                content.AddAttribute(11, "class", "page-headline");
                // Null after a failed name load, in which case the headline holds only the
                // localized page label.
                content.AddContent(12, DynamicStreamName);
                content.AddMarkupContent(13, "\n                        ");
                content.OpenElement(14, "span");
                content.AddAttribute(15, "class", "active-page");
                content.AddContent(16, Loc["StreamsAnalysis"].Value);
                content.CloseElement();
                content.CloseElement();
                content.CloseElement();
                content.CloseElement();
                content.AddMarkupContent(17, "\n            ");
                content.OpenElement(18, "div");
                content.AddAttribute(19, "class", "btn-action-list");
                content.OpenElement(20, "button");
                content.AddAttribute(21, "class", "btn btn-outline-light");
                // With no ticked rows the button is disabled, so this button never asks
                // OpenSelectedAnalyses to open an empty selection.
                content.AddAttribute(22, "disabled", !checkedAnalysisIds.Any());
                content.AddAttribute(23, "type", "button");
                content.AddAttribute(24, "id", "button-addon2");
                content.AddAttribute(25, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OpenSelectedAnalyses()));
                content.OpenElement(26, "span");
                content.AddAttribute(27, "class", "icon");
                content.OpenComponent<SVGCrud>(28);
                content.AddComponentParameter(29, "SVGType", SVGCrud.SVGTypeEnum.Layers);
                content.CloseComponent();
                content.CloseElement();
                content.AddMarkupContent(30, "\n                    ");
                content.AddContent(31, Loc["OpenSelected"].Value);
                content.CloseElement();
                content.AddMarkupContent(32, "\n\n                ");
                // The child reports a created or changed analysis through UpdateListItem, which
                // upserts it into this component's list.
                content.OpenComponent<NewStreamAnalysisComponent>(33);
                content.AddComponentParameter(34, "StreamId", DynamicStreamId);
                content.AddComponentParameter(35, "UpdateListItem", (Action<AnalysisComponentDto>)UpdateStreamAnalysisList);
                content.CloseComponent();
                content.CloseElement();
                content.CloseElement();

                content.OpenElement(36, "div");
                content.AddAttribute(37, "class", "page-body");
                content.OpenElement(38, "div");
                content.AddAttribute(39, "class", "table-responsive");
                content.OpenElement(40, "table");
                content.AddAttribute(41, "class", "table mt-2");
                content.OpenElement(42, "thead");
                content.OpenElement(43, "tr");
                content.AddMarkupContent(44, "<th></th>\n                            ");
                content.OpenElement(45, "th");
                content.AddContent(46, Loc["Name"].Value);
                content.CloseElement();
                content.AddMarkupContent(47, "\n                            ");
                content.OpenElement(48, "th");
                content.AddContent(49, Loc["Chart Type"].Value);
                content.CloseElement();
                content.AddMarkupContent(50, "\n                            <th></th>");
                content.CloseElement();
                content.CloseElement();
                content.AddMarkupContent(51, "\n                    ");
                content.OpenElement(52, "tbody");
                // Each row's handlers capture that row's analysis, so a click acts on the row's
                // own item and not on a loop position.
                foreach (var analysis in streamAnalyses)
                {
                    content.OpenElement(53, "tr");
                    content.OpenElement(54, "th");
                    content.OpenElement(55, "input");
                    content.AddAttribute(56, "class", "form-check-input");
                    content.AddAttribute(57, "type", "checkbox");
                    // Once four analyses are ticked, IsDisabled blocks further ticks, while rows
                    // already ticked stay enabled so they can be unticked.
                    content.AddAttribute(58, "disabled", IsDisabled(analysis.Id));
                    // The tick follows the selection, so it stays on its analysis when rows are
                    // inserted or deleted above it.
                    content.AddAttribute(88, "checked", checkedAnalysisIds.Contains(analysis.Id));
                    // The handler toggles the id instead of reading the event's value, so each
                    // change event flips the row's membership once.
                    content.AddAttribute(59, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, () => AnalysisChanged(analysis.Id)));
                    content.CloseElement();
                    content.CloseElement();
                    content.AddMarkupContent(60, "\n                                ");
                    content.OpenElement(61, "td");
                    content.AddContent(62, analysis.Name);
                    content.CloseElement();
                    content.AddMarkupContent(63, "\n                                ");
                    content.OpenElement(64, "td");
                    content.AddContent(65, EnumHelper.GetDisplayName(analysis.ChartType));
                    content.CloseElement();
                    content.AddMarkupContent(66, "\n                                ");
                    content.OpenElement(67, "td");
                    content.AddAttribute(68, "class", "text-end");
                    content.OpenElement(69, "div");
                    content.AddAttribute(70, "class", "action-btn-list");
                    content.OpenElement(71, "button");
                    content.AddAttribute(72, "title", Loc["View Configuration"].Value);
                    content.AddAttribute(73, "class", "btn  btn-action-24");
                    // Opens only this row's analysis, whatever rows are ticked.
                    content.AddAttribute(74, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(() => StreamAnalysisDetails(analysis.Id))));
                    content.OpenElement(75, "span");
                    content.AddAttribute(76, "class", "icon");
                    content.OpenComponent<SVGCrud>(77);
                    content.AddComponentParameter(78, "SVGType", SVGCrud.SVGTypeEnum.OpenEye);
                    content.CloseComponent();
                    content.CloseElement();
                    content.CloseElement();
                    content.AddMarkupContent(79, "\n\n                                        ");
                    content.OpenElement(80, "button");
                    content.AddAttribute(81, "title", Loc["Delete"].Value);
                    content.AddAttribute(82, "class", "btn btn-action-24 delet-btn");
                    // Passes the row's DTO; its Id is sent to the consumer, and the same object is
                    // removed from the list afterwards.
                    content.AddAttribute(83, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(() => DeleteStreamAnalysis(analysis))));
                    content.OpenElement(84, "span");
                    content.AddAttribute(85, "class", "icon");
                    content.OpenComponent<SVGCrud>(86);
                    content.AddComponentParameter(87, "SVGType", SVGCrud.SVGTypeEnum.Delete);
                    content.CloseComponent();
                    content.CloseElement();
                    content.CloseElement();
                    content.CloseElement();
                    content.CloseElement();
                    content.CloseElement();
                }
                content.CloseElement();
                content.CloseElement();
                content.CloseElement();
                content.CloseElement();
            }));
            builder.CloseComponent();
        }

        protected override async Task OnInitializedAsync()
        {
            // Both loads run concurrently and write different fields, so their order of completion
            // does not matter. A failed result is reported through ShowMessage and leaves its
            // field null.
            await Task.WhenAll(new List<Task> { LoadStreamInformation(), LoadStreamAnalysis() });
            // Cleared only after both loads complete, so the render that follows initialization
            // shows the content.
            isLoading = false;
        }

        /// <summary>
        /// Toggles membership: an id already present is removed, otherwise it is appended.
        /// StateHasChanged then redraws, so the header button and the other checkboxes' disabled
        /// state reflect the new count.
        /// </summary>
        private void AnalysisChanged(Guid Id)
        {
            if (checkedAnalysisIds.Contains(Id))
            {
                checkedAnalysisIds.Remove(Id);
            }
            else
            {
                checkedAnalysisIds.Add(Id);
            }
            StateHasChanged();
        }
        /// <summary>
        /// Disables a row only when more than three ids are ticked and this row is not one of them.
        /// Example: with three ticked, Count is 3 and 3 &gt; 3 is false, so every box stays
        /// enabled. After the fourth tick Count is 4, so all unticked rows are disabled while the
        /// four ticked ones stay clickable.
        /// </summary>
        private bool IsDisabled(Guid Id)
        {
            return checkedAnalysisIds.Count > 3 && !checkedAnalysisIds.Contains(Id);
        }


        private void OpenSelectedAnalyses()
        {
            // Sends the stream id with every ticked id, in tick order.
            OpenAnalysisComponents(new(DynamicStreamId, checkedAnalysisIds));
        }
        /// <summary>
        /// Opens a single analysis by wrapping its id in a one-element array; the ticked selection
        /// is neither used nor changed.
        /// </summary>
        private async Task StreamAnalysisDetails(Guid streamAnalysisId)
        {
            OpenAnalysisComponents(new(DynamicStreamId, new[] { streamAnalysisId }));
        }

        /// <summary>
        /// Upserts by Id: an unknown analysis goes to the top of the table, and a known one
        /// replaces the old entry at the same index. Example: with [A, B, C] and an updated B,
        /// IndexOf gives 1, removing B gives [A, C], and inserting at 1 yields [A, B', C].
        /// </summary>
        private void UpdateStreamAnalysisList(AnalysisComponentDto streamAnalysis)
        {
            // Creates the list if the initial load failed, so adding an analysis afterwards makes
            // the header and table appear.
            streamAnalyses ??= new List<AnalysisComponentDto>();

            var existingAnalysis = streamAnalyses.FirstOrDefault(x => x.Id == streamAnalysis.Id);

            if (existingAnalysis == null)
            {
                streamAnalyses.Insert(0, streamAnalysis);
            }
            else
            {
                int index = streamAnalyses.IndexOf(existingAnalysis);
                streamAnalyses.Remove(existingAnalysis);
                streamAnalyses.Insert(index, streamAnalysis);
            }
            StateHasChanged();
        }

        /// <summary>
        /// Asks for confirmation first, and on cancel nothing is sent or changed. On success the
        /// row and its tick are dropped locally without reloading the list.
        /// </summary>
        private async Task DeleteStreamAnalysis(AnalysisComponentDto streamAnalysis)
        {
            if (await Confirm(Loc["Delete"], Loc["DeleteAnalysisConfirm"], true))
            {
                // Shows an in-progress message with empty text before the server call.
                ShowMessage(UiMessageLevelEnumDto.ShowInProgress, "", null);
                // The analysis's own Id is sent in the streamId argument.
                var result = await _streamAnalysisConsumer.DeleteAnalysisComponent(streamId: streamAnalysis.Id);
                // Both the call result and its returned payload must report success; otherwise
                // result.ErrorMessage is shown and nothing is removed.
                if (result.Success && result.Data.IsSuccess)
                {
                    // Removal matches the instance that was rendered for this row. A ticked
                    // analysis also leaves the selection.
                    streamAnalyses.Remove(streamAnalysis);
                    checkedAnalysisIds.Remove(streamAnalysis.Id);
                    StateHasChanged();
                    ShowMessage(UiMessageLevelEnumDto.Success, Loc["StreamAnalysisDeleted"], null);
                }
                else
                    ShowMessage(UiMessageLevelEnumDto.Error, result.ErrorMessage, null);
            }
        }

        /// <summary>
        /// Fetches the minimal stream record and keeps only its name for the headline.
        /// </summary>
        private async Task LoadStreamInformation()
        {
            var result = await _streamConsumer.GetStreamsMinimalById(streamId: DynamicStreamId);
            if (result.Success)
            {
                DynamicStreamName = result.Data.StreamName;
            }
            else
            {
                // On failure the name is cleared and the error shown; the table can still render
                // if the list load succeeded.
                DynamicStreamName = null;
                ShowMessage(UiMessageLevelEnumDto.Error, result.ErrorMessage, null);
            }
        }

        /// <summary>
        /// Fetches the stream's analyses; the returned list becomes the table source and is later
        /// changed in place by the upsert and delete handlers.
        /// </summary>
        private async Task LoadStreamAnalysis()
        {
            var result = await _streamAnalysisConsumer.GetStreamAnalysisByStreamId(streamId: DynamicStreamId);
            if (result.Success)
            {
                streamAnalyses = result.Data;
            }
            else
            {
                // Null here hides all content inside the loader, unlike an empty list, which still
                // renders the page.
                streamAnalyses = null;
                ShowMessage(UiMessageLevelEnumDto.Error, result.ErrorMessage, null);
            }
        }
    }
}
