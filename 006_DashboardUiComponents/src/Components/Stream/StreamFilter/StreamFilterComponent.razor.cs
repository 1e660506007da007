/*
 * Renders a Blazor page for managing the filters of one dynamic stream: a card for composing a new
 * filter, followed by one editable card per saved filter, all wrapped in a loader. On
 * initialization it fetches the stream's filters and table columns concurrently, flattens the
 * text, date and multi-select lists into one list, and then clears the loading flag. Each card
 * renders a type-specific partial component chosen by the DTO's runtime type and receives the
 * columns as a cascading value. Each card also hands its component reference back so validation
 * can call IsValid on it. The add, save and delete handlers validate, call the filter consumer,
 * report through the cascaded ShowMessage callback, and change the local list only when the server
 * reports success.
 */
using Dashboard.Dto.ApiResponse;
using Dashboard.Dto.Enums;
using Dashboard.Dto.Filters;
using Dashboard.UiComponents.Components.BaseComponents;
using Dashboard.UiComponents.Components.Loader;
using Dashboard.UiComponents.Consumers;
using Dashboard.UiComponents.Helpers;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Dashboard.Dto.Localization;
using Dashboard.Dto.DynamicStream;

namespace Dashboard.UiComponents.Components.Stream.StreamFilter
{
    /// <summary>
    /// Page component built entirely in code through BuildRenderTree. The new-filter card's state
    /// lives in newFilter and saved filters live in filters, and the input binders edit both in
    /// place.
    /// </summary>
    public class StreamFilterComponent : ComponentBase, INotificationService
    {
        #region Parameters
        /// <summary>
        /// Stream whose filters and columns are loaded at initialization; it is also stamped onto
        /// each new filter just before the create call.
        /// </summary>
        [Parameter] public Guid dynamicStreamId { get; set; }
        /// <summary>
        /// Optional fragment placed before the headline; when null, nothing is rendered in its
        /// place.
        /// </summary>
        [Parameter] public RenderFragment BackNavigation { get; set; }

        #region Cascading Parameters
        /// <summary>
        /// Supplied by an ancestor and called with a localized title, a localized message and true;
        /// only a true result lets the delete go ahead.
        /// </summary>
        [CascadingParameter] public Func<string, string, bool, ValueTask<bool>> Confirm { get; set; }
        /// <summary>
        /// Supplied by an ancestor and called with a message level, a message and a third string,
        /// which every call in this component passes as null.
        /// </summary>
        [CascadingParameter] public Func<UiMessageLevelEnumDto, string, string, Task> ShowMessage { get; set; }
        #endregion
        #endregion

        #region Properties
        /// <summary>
        /// Columns of the stream, cascaded to every filter partial; stays null when the column
        /// request fails.
        /// </summary>
        private List<TableColumnsDto> streamTableColumns { get; set; }
        /// <summary>
        /// Holds the partial rendered inside the new-filter card. Reference capture overwrites it
        /// on render so IsModelValid() can ask the current partial for IsValid.
        /// </summary>
        private TextFilterInfoPartial textFilter { get; set; }
        private DateFilterInfoPartial dateFilter { get; set; }
        private MultiSelectFilterInfoPartial multiSelectFilter { get; set; }
        /// <summary>
        /// Write-only setters used as capture targets by saved-filter cards. Each assignment
        /// appends the partial to a list instead of replacing one field, so the partial for a given
        /// saved filter can later be found by its Filter Id.
        /// </summary>
        private TextFilterInfoPartial setTextFilterRef { set { textFilterList.Add(value); } }
        private DateFilterInfoPartial setDateFilterRef { set { dateFilterList.Add(value); } }
        private MultiSelectFilterInfoPartial SetmultiSelectFilter { set { multiSelectFilterList.Add(value); } }
        #endregion

        #region Rendering
        /// <summary>
        /// The loader receives isLoading and the page as child content, so it decides whether the
        /// page is shown while data is still being fetched.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<LoaderBaseComponent>(0);
            builder.AddComponentParameter(1, "IsLoading", isLoading);
            builder.AddComponentParameter(2, "ChildContent", (RenderFragment)RenderPage);
            builder.CloseComponent();
        }

        private void RenderPage(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "page-header d-flex justify-content-between align-items-center ");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "d-flex gap-2 align-items-center");
            if (BackNavigation != null)
            {
                builder.AddContent(4, BackNavigation);
            }
            builder.OpenElement(5, "h2");
            builder.AddAttribute(6, "class", "page-headline");
            builder.AddContent(7, (string)Loc["Stream filter Configuration"]);
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(8, "<div class=\"action-btn-list\"></div>");
            builder.CloseElement();

            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "page-body");
            // The body stays empty while loading and also when the filter request failed, because
            // the failure branch of OnInitializedAsync sets filters to null.
            if (filters != null && !isLoading)
            {
                builder.OpenElement(11, "div");
                builder.AddAttribute(12, "class", "row g-3");
                // The new-filter card always comes first, followed by saved filters in list order.
                // Every saved card shares sequence 14, and the region opened inside
                // RenderFilterCard scopes its own numbers so cards don't clash.
                RenderNewFilterCard(builder, 13);
                foreach (var filter in filters)
                {
                    RenderFilterCard(builder, 14, filter);
                }
                builder.CloseElement();
            }
            builder.CloseElement();
        }

        private void RenderNewFilterCard(RenderTreeBuilder builder, int sequence)
        {
            // The region gives this card its own sequence numbering starting at 0, independent of
            // the caller's numbers.
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "col-xl-4 col-md-6 ");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "card col-card-input h-100");
            builder.OpenElement(4, "span");
            builder.AddAttribute(5, "class", "badge bg-primary badge-fit-content mb-1");
            builder.AddContent(6, (string)Loc["New Filter"]);
            builder.CloseElement();

            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "row g-2");
            RenderNameInput(builder, 9, "col-12", "form-label", "form-control form-control-sm ", "Name En", newFilter.IsAutoGenerated, newFilter.NameEn, value => newFilter.NameEn = value);
            RenderNameInput(builder, 10, "col-12", "form-label", "form-control form-control-sm ", "Name Ar", newFilter.IsAutoGenerated, newFilter.NameAr, value => newFilter.NameAr = value);

            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "class", "col-12");
            builder.OpenElement(13, "label");
            builder.AddAttribute(14, "class", "form-label");
            builder.AddContent(15, (string)Loc["Filter Type"]);
            builder.CloseElement();
            builder.OpenElement(16, "select");
            builder.AddAttribute(17, "class", "form-select form-select-sm ");
            // Choosing a type replaces newFilter with a typed DTO, which changes the partial
            // rendered further down the card.
            builder.AddAttribute(18, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, FilterTypeChanged));
            // The hidden placeholder option is selected while the type is still the enum default,
            // so it shows a prompt but is not offered in the list.
            builder.OpenElement(19, "option");
            builder.AddAttribute(20, "value", "0");
            builder.AddAttribute(21, "selected", newFilter.FilterType == default);
            builder.AddAttribute(22, "hidden");
            builder.AddContent(23, (string)Loc["Choose a filter type"]);
            builder.CloseElement();
            // Options come from the value and display-name pairs; each is marked selected when it
            // equals the current newFilter type, so the dropdown reflects state after a re-render.
            foreach (var (type, displayName) in filterTypes)
            {
                builder.OpenElement(24, "option");
                builder.AddAttribute(25, "value", type);
                builder.AddAttribute(26, "selected", newFilter.FilterType == type);
                builder.AddContent(27, displayName);
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();

            // These captures replace the single textFilter, dateFilter or multiSelectFilter
            // fields, which IsModelValid() reads when a filter is added.
            RenderFilterInfo(builder, 28, newFilter,
                value => textFilter = value,
                value => dateFilter = value,
                value => multiSelectFilter = value);
            builder.CloseElement();

            builder.OpenElement(29, "div");
            builder.AddAttribute(30, "class", "btn-container-buttom mt-1 h-100");
            RenderActiveSwitch(builder, 31, newFilter.IsAutoGenerated, newFilter.IsActive, value => newFilter.IsActive = value);
            builder.OpenElement(32, "button");
            builder.AddAttribute(33, "class", "btn btn-sm btn-primary btn-round");
            builder.AddAttribute(34, "style", "width:fit-content");
            builder.AddAttribute(35, "type", "button");
            // Clicking runs validation and then the create call. Because this EventCallback
            // targets this component, the page re-renders after the handler completes without an
            // explicit StateHasChanged.
            builder.AddAttribute(36, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, AddFilter));
            RenderIcon(builder, 37, SVGCrud.SVGTypeEnum.Pluse);
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        private void RenderFilterCard(RenderTreeBuilder builder, int sequence, NewFilterBaseDto filter)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "col-xl-4 col-md-6 ");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "card col-card h-100");
            builder.OpenElement(4, "span");
            builder.AddAttribute(5, "class", "badge bg-black badge-fit-content mb-1");
            builder.AddContent(6, EnumHelper.GetDisplayName(filter.FilterType));
            builder.AddContent(7, " ");
            builder.AddContent(8, filter.IsAutoGenerated ? $"- {Loc["Auto"]}" : "");
            builder.CloseElement();

            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "row g-2");
            RenderNameInput(builder, 11, "col-xl-6", null, "form-control form-control-sm ", "Name En", filter.IsAutoGenerated, filter.NameEn, value => filter.NameEn = value);
            RenderNameInput(builder, 12, "col-xl-6", null, "form-control form-control-sm", "Name Ar", filter.IsAutoGenerated, filter.NameAr, value => filter.NameAr = value);
            // Captures go through the appending setters, so each saved card's partial joins the
            // lists searched by IsModelValid(filter).
            RenderFilterInfo(builder, 13, filter,
                value => setTextFilterRef = value,
                value => setDateFilterRef = value,
                value => SetmultiSelectFilter = value);
            builder.CloseElement();

            builder.OpenElement(14, "div");
            builder.AddAttribute(15, "class", "btn-container-buttom mt-1 h-100");
            RenderActiveSwitch(builder, 16, filter.IsAutoGenerated, filter.IsActive, value => filter.IsActive = value);
            builder.OpenElement(17, "div");

            builder.OpenElement(18, "button");
            builder.AddAttribute(19, "disabled", filter.IsAutoGenerated);
            builder.AddAttribute(20, "type", "button");
            builder.AddAttribute(21, "class", "btn btn-sm btn-primary");
            builder.AddAttribute(22, "style", "width:fit-content");
            // The lambda closes over this card's DTO, so the handler acts on the exact object the
            // card edits.
            builder.AddAttribute(23, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => UpdateFilter(filter)));
            RenderIcon(builder, 24, SVGCrud.SVGTypeEnum.Save);
            builder.AddContent(25, (string)Loc["Save"]);
            builder.CloseElement();

            builder.OpenElement(26, "button");
            builder.AddAttribute(27, "disabled", filter.IsAutoGenerated);
            builder.AddAttribute(28, "type", "button");
            builder.AddAttribute(29, "class", "btn btn-danger btn-sm btn-round");
            builder.AddAttribute(30, "style", "width:fit-content");
            builder.AddAttribute(31, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => DeleteFilter(filter)));
            RenderIcon(builder, 32, SVGCrud.SVGTypeEnum.Delete);
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Renders a label and a text input that shows value and pushes changes through setValue. A
        /// null labelClass leaves the label without a class attribute, as the saved-filter cards
        /// use it.
        /// </summary>
        private void RenderNameInput(RenderTreeBuilder builder, int sequence, string columnClass, string labelClass, string inputClass, string label, bool disabled, string value, Action<string> setValue)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", columnClass);
            builder.OpenElement(2, "label");
            if (labelClass != null)
            {
                builder.AddAttribute(3, "class", labelClass);
            }
            builder.AddContent(4, (string)Loc[label]);
            builder.CloseElement();
            builder.OpenElement(5, "input");
            builder.AddAttribute(6, "disabled", disabled);
            builder.AddAttribute(7, "type", "text");
            builder.AddAttribute(8, "class", inputClass);
            builder.AddAttribute(9, "placeholder", (string)Loc[label]);
            // FormatValue and CreateBinder together reproduce what @bind generates: the current
            // value is written out, and on change the browser's string is converted and passed to
            // setValue.
            builder.AddAttribute(10, "value", BindConverter.FormatValue(value));
            builder.AddAttribute(11, "onchange", EventCallback.Factory.CreateBinder(this, setValue, value));
            // Marks value as updated by the onchange handler, so the renderer's diff knows the
            // browser already holds the new text.
            builder.SetUpdatesAttributeName("value");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Same binding pattern as RenderNameInput, but for a checkbox using the checked attribute
        /// and a bool binder.
        /// </summary>
        private void RenderActiveSwitch(RenderTreeBuilder builder, int sequence, bool disabled, bool isActive, Action<bool> setIsActive)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "form-check form-switch text-nowrap");
            builder.OpenElement(2, "input");
            builder.AddAttribute(3, "disabled", disabled);
            builder.AddAttribute(4, "class", "form-check-input switch-checkbox");
            builder.AddAttribute(5, "type", "checkbox");
            builder.AddAttribute(6, "role", "switch");
            builder.AddAttribute(7, "checked", BindConverter.FormatValue(isActive));
            builder.AddAttribute(8, "onchange", EventCallback.Factory.CreateBinder(this, setIsActive, isActive));
            builder.SetUpdatesAttributeName("checked");
            builder.CloseElement();
            builder.OpenElement(9, "label");
            builder.AddAttribute(10, "class", "form-check-label mx-2 align-middle");
            builder.AddContent(11, (string)Loc["Is Active"]);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Static because it uses no instance state; wraps the SVGCrud icon of the given type in an
        /// icon span.
        /// </summary>
        private static void RenderIcon(RenderTreeBuilder builder, int sequence, SVGCrud.SVGTypeEnum svgType)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "span");
            builder.AddAttribute(1, "class", "icon");
            builder.OpenComponent<SVGCrud>(2);
            builder.AddComponentParameter(3, "SVGType", svgType);
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Renders the partial that matches the filter's runtime type and reports the created
        /// component through the matching capture callback.
        /// </summary>
        private void RenderFilterInfo(RenderTreeBuilder builder, int sequence, NewFilterBaseDto filter,
            Action<TextFilterInfoPartial> captureText,
            Action<DateFilterInfoPartial> captureDate,
            Action<MultiSelectFilterInfoPartial> captureMultiSelect)
        {
            builder.OpenRegion(sequence);
            // Columns are cascaded so each partial can read them without an explicit parameter;
            // when columns failed to load, the cascaded value is null.
            builder.OpenComponent<CascadingValue<List<TableColumnsDto>>>(0);
            builder.AddComponentParameter(1, "Value", streamTableColumns);
            builder.AddComponentParameter(2, "ChildContent", (RenderFragment)(childBuilder =>
            {
                // Matching is on the runtime type. A plain NewFilterBaseDto, which is what
                // newFilter is before a type is chosen, matches no case and renders nothing.
                switch (filter)
                {
                    case NewTextFilterDto textFilterDto:
                        // Each branch uses its own sequence range, so switching the new filter's
                        // type replaces the component rather than trying to reuse it.
                        childBuilder.OpenComponent<TextFilterInfoPartial>(0);
                        childBuilder.AddComponentParameter(1, "Filter", textFilterDto);
                        // Reference capture hands back the component instance, cast to the partial
                        // type expected by the caller's callback.
                        childBuilder.AddComponentReferenceCapture(2, reference => captureText((TextFilterInfoPartial)reference));
                        childBuilder.CloseComponent();
                        break;

                    case NewDateFilterDto dateFilterDto:
                        childBuilder.OpenComponent<DateFilterInfoPartial>(3);
                        childBuilder.AddComponentParameter(4, "Filter", dateFilterDto);
                        childBuilder.AddComponentReferenceCapture(5, reference => captureDate((DateFilterInfoPartial)reference));
                        childBuilder.CloseComponent();
                        break;

                    case NewMultiSelectFilterDto multiSelectFilterDto:
                        childBuilder.OpenComponent<MultiSelectFilterInfoPartial>(6);
                        childBuilder.AddComponentParameter(7, "Filter", multiSelectFilterDto);
                        childBuilder.AddComponentReferenceCapture(8, reference => captureMultiSelect((MultiSelectFilterInfoPartial)reference));
                        childBuilder.CloseComponent();
                        break;
                }
            }));
            builder.CloseComponent();
            builder.CloseRegion();
        }
        #endregion

        #region Initialization
        protected async override Task OnInitializedAsync()
        {
            // Starting with an empty list and re-rendering lets the page draw before the requests
            // finish, while isLoading is still true so the loader covers it.
            filters = new List<NewFilterBaseDto>();
            StateHasChanged();
            // Both requests start before either is awaited, so they run concurrently. Task.WhenAll
            // then waits for both, so the later .Result reads don't block.
            var filtersRet = _filterConsumer.GetFiltersByDynamicStreamId(dynamicStreamId, false);

            var streamTableColumnsRet = _streamConsumer.GetColumnsByStreamId(dynamicStreamId);
            await Task.WhenAll(filtersRet, streamTableColumnsRet);

            StateHasChanged();
            if (filtersRet.Result.Success)
            {
                // Results are flattened into one list in the order text, date, multi-select; a
                // null Data or a null list adds nothing.
                filters.AddRange(filtersRet.Result.Data?.TextFilters ?? new List<NewTextFilterDto>());
                filters.AddRange(filtersRet.Result.Data?.DateFilters ?? new List<NewDateFilterDto>());
                filters.AddRange(filtersRet.Result.Data?.MultiSelectFilters ?? new List<NewMultiSelectFilterDto>());
            }
            else
            {
                // A null filters list hides the page body, and the error text from the response is
                // shown.
                filters = null;
                ShowMessage.Invoke(UiMessageLevelEnumDto.Error, filtersRet.Result.ErrorMessage, null);
            }

            if (streamTableColumnsRet.Result.Success)
            {
                streamTableColumns = streamTableColumnsRet.Result.Data;
            }
            else
            {
                // A column failure is handled separately, so filters can still be shown while null
                // columns are cascaded to the partials.
                streamTableColumns = null;
                ShowMessage.Invoke(UiMessageLevelEnumDto.Error, streamTableColumnsRet.Result.ErrorMessage, null);
            }

            // Clearing the flag and re-rendering is what lets the loader reveal the page.
            isLoading = false;
            StateHasChanged();
        }
        #endregion

        #region Dependency Injection
        [Inject] IStringLocalizer<DashboardResource> Loc { get; set; }
        [Inject] StreamConsumer _streamConsumer { get; set; }
        [Inject] FilterConsumer _filterConsumer { get; set; }
        #endregion
        #region Fields
        /// <summary>
        /// Starts true so the loader is shown until OnInitializedAsync finishes.
        /// </summary>
        bool isLoading { get; set; } = true;
        /// <summary>
        /// Seed for the new-filter card: an untyped, active base DTO with empty names, so the
        /// placeholder option is selected and no partial is shown.
        /// </summary>
        NewFilterBaseDto newFilter { get; set; } = new NewFilterBaseDto() { NameAr = string.Empty, NameEn = string.Empty, IsActive = true };
        List<NewFilterBaseDto> filters { get; set; } = new();
        /// <summary>
        /// Pairs of enum value and display name used to fill the type dropdown.
        /// </summary>
        List<(NewFilterEnumDto, string)> filterTypes = EnumHelper.GetEnumList<NewFilterEnumDto>();
        /// <summary>
        /// Filled only through the capture setters of saved-filter cards.
        /// </summary>
        List<TextFilterInfoPartial> textFilterList { get; set; } = new();
        List<DateFilterInfoPartial> dateFilterList { get; set; } = new();
        List<MultiSelectFilterInfoPartial> multiSelectFilterList { get; set; } = new();

        #endregion

        #region Methods
        /// <summary>
        /// Example: choosing Date while NameEn holds Sales sets FilterType to Date.
        /// InitializeFilter then builds a NewDateFilterDto that keeps Sales, with an empty
        /// ColumnName and IsActive true.
        /// </summary>
        private void FilterTypeChanged(ChangeEventArgs args)
        {
            // FilterType must be set on the old object first, because InitializeFilter reads
            // newFilter.FilterType and the names from the current instance.
            newFilter.FilterType = Enum.Parse<NewFilterEnumDto>(args.Value.ToString());
            newFilter = InitializeFilter(newFilter.FilterType);
            StateHasChanged();
        }

        private async Task AddFilter()
        {
            // Invalid input stops here, before any request is sent, and leaves newFilter
            // untouched.
            if (!IsModelValid())
            {
                ShowMessage.Invoke(UiMessageLevelEnumDto.Warning, Loc["EnterMissingFields"], null);
                return;
            }

            newFilter.DynamicStreamId = dynamicStreamId;
            ShowMessage.Invoke(UiMessageLevelEnumDto.ShowInProgress, "", null);
            var ret = await _filterConsumer.CreateFilter(newFilter);
            if (ret.Success)
            {
                ShowMessage.Invoke(UiMessageLevelEnumDto.Success, Loc["FilterCreatedSuccessfully"], null);
                // The server-issued Id is stored on the DTO before it joins the list, since
                // saved-card validation and deletion both use the filter's Id.
                newFilter.Id = ret.Data.Guid;
                // Inserted at index 0, so the new card appears right after the new-filter card.
                filters.Insert(0, newFilter);
                // Reset with the enum default. The names are cleared afterwards because the typed
                // branches of InitializeFilter copy names from the filter just saved.
                newFilter = InitializeFilter(default);
                newFilter.NameAr = string.Empty;
                newFilter.NameEn = string.Empty;
            }
            else
            {
                ShowMessage.Invoke(UiMessageLevelEnumDto.Error, ret.ErrorMessage, null);
            }
        }

        private async Task UpdateFilter(NewFilterBaseDto filter)
        {
            // Validation reads the partial registered for this filter's Id; the DTO already
            // carries the user's edits through the binders.
            if (!IsModelValid(filter))
            {
                ShowMessage.Invoke(UiMessageLevelEnumDto.Warning, Loc["EnterMissingFields"], null);
                return;
            }
            ShowMessage.Invoke(UiMessageLevelEnumDto.ShowInProgress, "", null);
            var ret = await _filterConsumer.UpdateFilter(filter);
            if (ret.Success)
            {
                ShowMessage.Invoke(UiMessageLevelEnumDto.Success, Loc["FilterUpdatedSuccessfully"], null);
            }
            else
            {
                ShowMessage.Invoke(UiMessageLevelEnumDto.Error, ret.ErrorMessage, null);
            }
        }

        private async Task DeleteFilter(NewFilterBaseDto filter)
        {
            // Nothing is sent unless the user confirms.
            if (await Confirm(Loc["Delete"], Loc["FilterDeleteConfirm"], true))
            {
                ShowMessage.Invoke(UiMessageLevelEnumDto.ShowInProgress, "", null);
                var ret = await _filterConsumer.DeleteFilter(filter.Id);
                if (ret.Success)
                {
                    // Removal needs both the call to succeed and the returned data to report
                    // IsSuccess. If either fails, the response's error message is shown and the
                    // card stays.
                    if (ret.Data.IsSuccess)
                    {
                        filters.Remove(filter);
                        ShowMessage.Invoke(UiMessageLevelEnumDto.Success, Loc["FilterDeleted"], null);
                        StateHasChanged();
                    }
                    else
                    {
                        ShowMessage.Invoke(UiMessageLevelEnumDto.Error, ret.ErrorMessage, null);
                    }
                }
                else
                {
                    ShowMessage.Invoke(UiMessageLevelEnumDto.Error, ret.ErrorMessage, null);
                }
            }
        }

        /// <summary>
        /// Builds a fresh DTO of the subtype for filterType, carrying the current names and type
        /// and seeding its string fields with empty strings. Any other value returns the untyped
        /// base DTO with empty names and IsActive true.
        /// </summary>
        private NewFilterBaseDto InitializeFilter(NewFilterEnumDto filterType)
        {
            switch (filterType)
            {
                case NewFilterEnumDto.Text:
                    return new NewTextFilterDto() { NameAr = newFilter.NameAr, NameEn = newFilter.NameEn, ColumnName = string.Empty, FilterType = newFilter.FilterType, IsActive = true };

                case NewFilterEnumDto.Date:
                    return new NewDateFilterDto() { NameAr = newFilter.NameAr, NameEn = newFilter.NameEn, ColumnName = string.Empty, FilterType = newFilter.FilterType, IsActive = true };

                case NewFilterEnumDto.MultiSelect:
                    return new NewMultiSelectFilterDto() { NameAr = newFilter.NameAr, NameEn = newFilter.NameEn, FilterType = newFilter.FilterType, SourceColumnId = string.Empty, SourceColumnValue = string.Empty, TargetColumnId = string.Empty, TargetColumnValue = string.Empty, IsActive = true };

                default:
                    return new NewFilterBaseDto() { NameAr = string.Empty, NameEn = string.Empty, IsActive = true };
            }
        }

        /// <summary>
        /// Validates the new filter: both names must be non-blank, then the captured partial for
        /// the chosen type decides. An untyped filter falls to false and can't be added. Example: a
        /// NameAr of only spaces fails the first check without consulting any partial.
        /// </summary>
        private bool IsModelValid()
        {
            bool isValid = !string.IsNullOrWhiteSpace(newFilter.NameAr) && !string.IsNullOrWhiteSpace(newFilter.NameEn);
            if (isValid)
            {
                isValid = newFilter.FilterType switch
                {
                    NewFilterEnumDto.Text => textFilter.IsValid(),
                    NewFilterEnumDto.Date => dateFilter.IsValid(),
                    NewFilterEnumDto.MultiSelect => multiSelectFilter.IsValid(),
                    _ => false,
                };
            }
            return isValid;
        }

        /// <summary>
        /// Same rules for a saved filter, except that its partial is found in the captured lists by
        /// matching the partial's Filter Id with this filter's Id, taking the first match.
        /// </summary>
        private bool IsModelValid(NewFilterBaseDto filter)
        {
            bool isValid = !string.IsNullOrWhiteSpace(filter.NameAr) && !string.IsNullOrWhiteSpace(filter.NameEn);
            if (isValid)
            {
                isValid = filter.FilterType switch
                {
                    NewFilterEnumDto.Text => textFilterList.Find(x => x.Filter.Id == filter.Id).IsValid(),
                    NewFilterEnumDto.Date => dateFilterList.Find(x => x.Filter.Id == filter.Id).IsValid(),
                    NewFilterEnumDto.MultiSelect => multiSelectFilterList.Find(x => x.Filter.Id == filter.Id).IsValid(),
                    _ => false,
                };
            }
            return isValid;
        }
        #endregion
    }


}
