/*
 * Renders a control's collapsible filter bar and turns its filter inputs into the value list that
 * loads the control's components. On initialization it builds a first value list from default date
 * ranges, empty drill filters and cascaded drill-down values. It loads the components at once if
 * that list is non-empty or no filter is mandatory. After the first render, each child filter
 * component, collected through reference capture into Filters, gets its option data from
 * ControlConsumer; if no load has happened yet, one follows from the children's values. Search and
 * Refresh gather the children's current values again, while SavedFilters reads and restores them
 * as JSON through GetFilterJson and SetFilter.
 */
using Dashboard.Dto.ApiResponse;
using Dashboard.Dto.Localization;
using Dashboard.Dto.Enums;
using Dashboard.Dto.Filters;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using BaseFilter = Dashboard.UiComponents.Components.BaseComponents.BaseFilter;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Dashboard.UiComponents.Consumers;
using Dashboard.UiComponents.Components.BaseComponents;
using Dashboard.UiComponents.Components.Charts;
using Dashboard.Dto.Controls;

using System.Net.Http;
using Microsoft.JSInterop;

namespace Dashboard.UiComponents.Components.Filters
{
    /// <summary>
    /// Overrides GetFilterJson from SavedFilterParentBase, and the same method is handed to the
    /// SavedFilters child so it can read the current filter state.
    /// </summary>
    public class MainFilterComponent :  SavedFilterParentBase, INotificationService
    {
        /// <summary>
        /// Used only to call the JavaScript function togglecheckClass when the dashboard
        /// configuration icon is clicked.
        /// </summary>
        [Inject]
        private IJSRuntime _js { get; set; }
        [CascadingParameter] public string ControlName { get; set; }
        [Inject] private IStringLocalizer<DashboardResource> Loc { get; set; }
        [Parameter] public List<GetComponentFilterDto> ComponentsFilters { get; set; }
        [Parameter] public string ControlId { get; set; }
        [Parameter] public EventCallback<List<FilterValueDto>> LoadComponents { get; set; }
        [Parameter] public EventCallback FilterLoaded { get; set; }
        [Parameter] public EventCallback<int> CurrentMode { get; set; }
        [Parameter] public ControlConfigurationSwitchDto Modes { get; set; }
        [Parameter] public bool HasTable { get; set; }
        [Parameter] public bool IsUserDashboard { get; set; }
        [Inject] ControlConsumer _controlConsumer { get; set; }
        /// <summary>
        /// Defaults to an empty list when no value cascades in, so the Exists checks and the loop
        /// in OnInitializedAsync run without drill-down values.
        /// </summary>
        [CascadingParameter] public List<DrillDownControlItemFilterValue> DrillDownValues { get; set; } = new List<DrillDownControlItemFilterValue>();
        private ElementReference UserDashBoardRef;
        [Parameter]
        public Action ShowDashboardConfiguration { get; set; }
        [CascadingParameter]
        public Func<string, string, bool, ValueTask<bool>>? Confirm { get; set; }
        [CascadingParameter]
        public Func<UiMessageLevelEnumDto, string, string?, Task>? ShowMessage { get; set; }
        /// <summary>
        /// Rebuilt from scratch on every gather, so values from an earlier Search are never carried
        /// over.
        /// </summary>
        List<FilterValueDto> filterListModel { get; set; }
        List<GetComponentFilterDto> controlFilters { get; set; }
        /// <summary>
        /// Child filter components in render order; it grows only through the baseFilterRef setter.
        /// Gathering, saving, restoring and data loading all walk this list.
        /// </summary>
        List<BaseFilter> Filters = new List<BaseFilter>();
        /// <summary>
        /// Order matters: GetDateFilterType treats the first four names as start dates and the last
        /// four as end dates.
        /// </summary>
        private readonly IReadOnlyList<string> dateFilterNames = new List<string> { "from date", "start date", "alarm start date", "Date From", "Date To", "to date", "end date", "alarm end date" };
        private bool isDatePreLoaded {  get; set; }
        /// <summary>
        /// Setter-only property used as the target of the reference captures below, so every
        /// captured child is appended to Filters.
        /// </summary>
        private BaseFilter baseFilterRef
        {
            set { Filters.Add(value); }
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, "<style>\r\n    .active-icon {\r\n        background: #11307f;\r\n    }\r\n\r\n        .active-icon svg {\r\n            color: #fff;\r\n            opacity: 1 !important;\r\n        }\r\n</style>\r\n ");
            // The outer div is always emitted, but its content appears only once
            // OnInitializedAsync has assigned controlFilters, so a null ComponentsFilters renders
            // an empty header.
            builder.OpenElement(1, "div");
            builder.AddAttribute(2, "class", "page-header row  g-3 justify-content-between align-items-center ");
            if (controlFilters != null)
            {
                builder.OpenElement(3, "div");
                builder.AddAttribute(4, "class", "col-lg-6");
                builder.OpenElement(5, "h5");
                builder.AddAttribute(6, "class", "page-headline");
                builder.AddContent(7, ControlName);
                builder.CloseElement();
                builder.CloseElement();
                builder.AddMarkupContent(8, "\r\n        ");
                builder.OpenElement(9, "div");
                builder.AddAttribute(10, "class", "col-lg-4 d-flex justify-content-end align-items-center");
                builder.OpenElement(11, "div");
                builder.AddAttribute(12, "class", "bar-icos ");

                builder.OpenElement(13, "a");
                builder.AddAttribute(14, "title", Loc["Filters"].Value);
                builder.AddAttribute(15, "data-bs-toggle", "collapse");
                // Must match the id of the collapsible panel below for the toggle to open it. The
                // ControlId keeps the ids of several controls' filter bars on one page apart.
                builder.AddAttribute(16, "href", "#controlsFilters" + ControlId);
                builder.AddAttribute(17, "role", "button");
                builder.AddAttribute(18, "aria-expanded", "false");
                builder.AddMarkupContent(19, "<svg xmlns=\"http://www.w3.org/2000/svg\" width=\"20\" height=\"20\" viewBox=\"0 0 20 20\"><path id=\"filter_74\" d=\"M5.5-1242.9v-4.414a2.041,2.041,0,0,0-.762-1.589l-3.3-2.677a3.853,3.853,0,0,1-1.437-3v-1.531A3.923,3.923,0,0,1,3.949-1260h12.1a3.924,3.924,0,0,1,3.95,3.888v1.531a3.851,3.851,0,0,1-1.438,3l-3.3,2.677a2.04,2.04,0,0,0-.762,1.589v2.235a2.889,2.889,0,0,1-1.239,2.362l-3.117,2.179a2.946,2.946,0,0,1-1.7.538A2.928,2.928,0,0,1,5.5-1242.9Zm-3.651-13.212v1.531a2.041,2.041,0,0,0,.762,1.589l3.3,2.677a3.853,3.853,0,0,1,1.437,3v4.414a1.09,1.09,0,0,0,1.1,1.074,1.08,1.08,0,0,0,.628-.2l3.116-2.179a1.065,1.065,0,0,0,.458-.871v-2.235a3.85,3.85,0,0,1,1.437-3l3.3-2.677a2.044,2.044,0,0,0,.762-1.589v-1.531a2.084,2.084,0,0,0-2.1-2.062H3.949A2.083,2.083,0,0,0,1.849-1256.112Z\" transform=\"translate(0 1260)\" fill=\"currentColor\"></path></svg>");
                builder.CloseElement();

                if (IsUserDashboard)
                {
                    builder.OpenElement(20, "a");
                    builder.AddAttribute(21, "role", "button");
                    builder.AddAttribute(22, "class", "ToolbarIcon");
                    builder.AddAttribute(23, "title", Loc["DashboardConfiguration"].Value);
                    // Passes the captured anchor to JavaScript and then runs the
                    // ShowDashboardConfiguration action supplied by the parent.
                    builder.AddAttribute(24, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ShowDashboardConfigurationClicked));
                    // Keeps the rendered anchor so ShowDashboardConfigurationClicked can hand it
                    // to togglecheckClass.
                    builder.AddElementReferenceCapture(25, reference => UserDashBoardRef = reference);
                    builder.AddMarkupContent(26, "<svg xmlns=\"http://www.w3.org/2000/svg\" width=\"22px\" viewBox=\"0 0 576 512\"><path fill=\"currentColor\" d=\"M288 32C128.9 32 0 160.9 0 320c0 52.8 14.3 102.3 39.1 144.8 5.6 9.6 16.3 15.2 27.4 15.2h443c11.1 0 21.8-5.6 27.4-15.2C561.8 422.3 576 372.8 576 320c0-159.1-128.9-288-288-288zm0 64c14.7 0 26.6 10.1 30.3 23.7-1.1 2.3-2.6 4.2-3.5 6.7l-9.2 27.7c-5.1 3.5-11 6-17.6 6-17.7 0-32-14.3-32-32S270.3 96 288 96zM96 384c-17.7 0-32-14.3-32-32s14.3-32 32-32 32 14.3 32 32-14.3 32-32 32zm48-160c-17.7 0-32-14.3-32-32s14.3-32 32-32 32 14.3 32 32-14.3 32-32 32zm246.8-72.4l-61.3 184C343.1 347.3 352 364.5 352 384c0 11.7-3.4 22.6-8.9 32H232.9c-5.5-9.5-8.9-20.3-8.9-32 0-33.9 26.5-61.4 59.9-63.6l61.3-184c4.2-12.6 17.7-19.5 30.4-15.2 12.6 4.2 19.4 17.8 15.2 30.4zm14.7 57.2l15.5-46.6c3.5-1.3 7.1-2.2 11.1-2.2 17.7 0 32 14.3 32 32s-14.3 32-32 32c-11.4 0-20.9-6.3-26.6-15.2zM480 384c-17.7 0-32-14.3-32-32s14.3-32 32-32 32 14.3 32 32-14.3 32-32 32z\"></path></svg>");
                    builder.CloseElement();
                }

                builder.OpenElement(27, "a");
                builder.AddAttribute(28, "class", "a-Setting");
                builder.AddAttribute(29, "title", Loc["Refresh"].Value);
                // Refresh and the Search button below share this handler, so both re-read every
                // child filter and reload the components.
                builder.AddAttribute(30, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, GetFilterValuesAndGetComponentsData));
                builder.AddMarkupContent(31, "<svg xmlns=\"http://www.w3.org/2000/svg\" width=\"24\" height=\"25\" fill=\"currentColor\" class=\"bi bi-arrow-repeat\" viewBox=\"0 0 16 16\"><path d=\"M11.534 7h3.932a.25.25 0 0 1 .192.41l-1.966 2.36a.25.25 0 0 1-.384 0l-1.966-2.36a.25.25 0 0 1 .192-.41zm-11 2h3.932a.25.25 0 0 0 .192-.41L2.692 6.23a.25.25 0 0 0-.384 0L.342 8.59A.25.25 0 0 0 .534 9z\"></path>\r\n                <path fill-rule=\"evenodd\" d=\"M8 3c-1.552 0-2.94.707-3.857 1.818a.5.5 0 1 1-.771-.636A6.002 6.002 0 0 1 13.917 7H12.9A5.002 5.002 0 0 0 8 3zM3.1 9a5.002 5.002 0 0 0 8.757 2.182.5.5 0 1 1 .771.636A6.002 6.002 0 0 1 2.083 9H3.1z\"></path></svg>");
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();

                builder.OpenElement(32, "div");
                builder.AddAttribute(33, "class", "col-lg-12");
                builder.OpenElement(34, "div");
                builder.AddAttribute(35, "id", "controlsFilters" + ControlId);
                builder.AddAttribute(36, "class", "controlsFilters collapse ");
                builder.AddAttribute(37, "style", "clear:both;");
                builder.OpenElement(38, "div");
                builder.AddAttribute(39, "class", "p-3 p-md-4 my-1");
                builder.OpenElement(40, "div");
                builder.AddAttribute(41, "class", "filtet-box text-end mb-2");
                // The mode switcher appears only when Modes is supplied and enabled; its selection
                // goes straight to the parent through the CurrentMode callback.
                if (Modes != null && Modes.IsEnabled)
                {
                    builder.OpenComponent<ModeComponent>(42);
                    builder.AddComponentParameter(43, "Modes", Modes.Options);
                    builder.AddComponentParameter(44, "CurrentMode", CurrentMode);
                    builder.CloseComponent();
                }
                builder.OpenComponent<SavedFilters>(45);
                // ControlId must be a Guid string, or Guid.Parse throws while rendering.
                builder.AddComponentParameter(46, "ControlId", Guid.Parse(ControlId));
                builder.AddComponentParameter(47, "IsAdvancedFilter", false);
                builder.AddComponentParameter(48, "SetFilter", EventCallback.Factory.Create<string>(this, SetFilter));
                // SavedFilters calls this to read the current values as JSON and gets them back
                // through the SetFilter callback.
                builder.AddComponentParameter(49, "GetFilterJson", new Func<string>(GetFilterJson));
                builder.CloseComponent();
                builder.AddMarkupContent(50, "\r\n                ");
                builder.OpenElement(51, "button");
                builder.AddAttribute(52, "type", "button");
                builder.AddAttribute(53, "class", "btn btn-sm px-4 btn-primary");
                builder.AddAttribute(54, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, GetFilterValuesAndGetComponentsData));
                builder.AddContent(55, Loc["Search"].Value);
                builder.CloseElement();
                builder.CloseElement();
                builder.AddMarkupContent(56, "\r\n\r\n            ");

                builder.OpenElement(57, "div");
                builder.AddAttribute(58, "class", "row");
                foreach (var filter in controlFilters)
                {
                    builder.OpenElement(59, "div");
                    builder.AddAttribute(60, "class", "col-xl-3 col-md-6 cl-12 mb-3");
                    // Keying by the filter's Id keeps each child component tied to its own filter
                    // when the list is re-rendered.
                    builder.SetKey(filter.Id);
                    switch (filter.Type)
                    {
                        case FilterTypeEnumDto.Date:
                            builder.OpenComponent<DateFilter>(61);
                            builder.AddComponentParameter(62, "ControlId", ControlId);
                            // The Id becomes the child's FilterId in the default Guid "D" format,
                            // which SetFilter and SetControlFilters parse back.
                            builder.AddComponentParameter(63, "FilterId", filter.Id.ToString());
                            builder.AddComponentReferenceCapture(64, component => baseFilterRef = (DateFilter)component);
                            builder.CloseComponent();
                            break;
                        case FilterTypeEnumDto.Text:
                            builder.OpenComponent<TextFilter>(65);
                            builder.AddComponentParameter(66, "ControlId", ControlId);
                            builder.AddComponentParameter(67, "FilterId", filter.Id.ToString());
                            builder.AddComponentReferenceCapture(68, component => baseFilterRef = (TextFilter)component);
                            builder.CloseComponent();
                            break;
                        // Select renders SingleSelectFilter; Multi renders
                        // MultiSelectFilter below.
                        case FilterTypeEnumDto.Select:
                            builder.OpenComponent<SingleSelectFilter>(69);
                            builder.AddComponentParameter(70, "ControlId", ControlId);
                            builder.AddComponentParameter(71, "FilterId", filter.Id.ToString());
                            builder.AddComponentReferenceCapture(72, component => baseFilterRef = (SingleSelectFilter)component);
                            builder.CloseComponent();
                            break;
                        case FilterTypeEnumDto.Multi:
                            builder.OpenComponent<MultiSelectFilter>(73);
                            builder.AddComponentParameter(74, "ControlId", ControlId);
                            builder.AddComponentParameter(75, "FilterId", filter.Id.ToString());
                            builder.AddComponentReferenceCapture(76, component => baseFilterRef = (MultiSelectFilter)component);
                            builder.CloseComponent();
                            break;
                        case FilterTypeEnumDto.Drill:
                            builder.OpenComponent<DrillFilter>(77);
                            builder.AddComponentParameter(78, "ControlId", ControlId);
                            builder.AddComponentParameter(79, "FilterId", filter.Id.ToString());
                            builder.AddComponentReferenceCapture(80, component => baseFilterRef = (DrillFilter)component);
                            builder.CloseComponent();
                            break;
                        // Unknown types show their type and title as plain text; no component is
                        // captured, so they never add to Filters or yield a value.
                        default:
                            builder.OpenElement(81, "div");
                            builder.AddContent(82, filter.Type);
                            builder.CloseElement();
                            builder.AddMarkupContent(83, "\r\n                                ");
                            builder.OpenElement(84, "div");
                            builder.AddContent(85, filter.Title);
                            builder.CloseElement();
                            break;
                    }
                    builder.CloseElement();
                }
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }
            builder.CloseElement();
        }

        protected override async Task OnInitializedAsync()
        {
            List<FilterValueDto> filterList = new List<FilterValueDto>();
            // With no filter definitions the bar stays empty, and the components are still loaded,
            // with an empty value list.
            if (ComponentsFilters == null)
            {
                controlFilters = null;
               ShowMessage(UiMessageLevelEnumDto.Error, Loc["ErrorLoadingFilters"],null);
                await LoadComponents.InvokeAsync(filterList);
                return;
            }
            //Modify date values
            if (!ComponentsFilters.Exists(x => ManditoryNonDateFilter(x)))
            {
                foreach (var item in ComponentsFilters.Where(ManditoryDateFilter))
                {

                    var dateType = GetDateFilterType(item);
                    // None is skipped, so GetDateTimeString never gets a type it would throw on.
                    // Filters with a drill-down value are skipped here because the drill-down loop
                    // below adds them.
                    if(dateType != DateFilterTypeEnumDto.None)
                        if(!DrillDownValues.Exists(x=>x.id == item.Id))
                    filterList.Add(new FilterValueDto
                    {
                        Id = item.Id,
                        Type = item.Type,
                        Values = new[] { GetDateTimeString(dateType) },
                        SelectKeyValue = new()
                    });
                }

            }
            // Drill filters are always sent, with empty Values unless a drill-down value fills
            // them.
            foreach (var item in ComponentsFilters.Where(x => x.Type == FilterTypeEnumDto.Drill))
            {
                if (!DrillDownValues.Exists(x => x.id == item.Id))
                    filterList.Add(new FilterValueDto
                    {
                        Id = item.Id,
                        Type = item.Type,
                        Values = new string[0],
                        SelectKeyValue = new()
                    });
            }
            // Drill-down values whose id matches no filter are dropped. For a select or multi
            // filter only SelectKeyValue is set, and for other types only Values.
            foreach (var drillDownValue in DrillDownValues)
            {
                var filterValue = new FilterValueDto();
                var currentComponentFilter = ComponentsFilters.FirstOrDefault(x => x.Id == drillDownValue.id);
                if (currentComponentFilter != null)
                {
                    filterValue.Id = currentComponentFilter.Id;
                    filterValue.Type = currentComponentFilter.Type;
                    if (currentComponentFilter.Type == FilterTypeEnumDto.Multi || currentComponentFilter.Type == FilterTypeEnumDto.Select)
                    {
                        // Multi- and single-select filters take the drill-down value as both
                        // key and value.
                        filterValue.SelectKeyValue = new List<KeyValuePair<string, string>> { new(drillDownValue.value, drillDownValue.value) };
                    }
                    else if (currentComponentFilter.Type == FilterTypeEnumDto.Date)
                    {

                        // Drill-down dates must be "yyyy-MM-dd", or ParseExact throws. For example
                        // "2024-03-05" becomes "05-Mar-2024", in en-US like GetDateTimeString.
                        filterValue.Values = new[] { DateTime.ParseExact(drillDownValue.value, "yyyy-MM-dd", CultureInfo.InvariantCulture).ToString("dd-MMM-yyyy", new CultureInfo("en-US")) };

                    }
                    else
                    {
                        // Text, drill and any other type get the raw drill-down string as their
                        // single value.
                        filterValue.Values = new[] { drillDownValue.value };
                    }
                  
                    filterList.Add(filterValue);
                }

            }
            // Assigning controlFilters is what makes BuildRenderTree emit the panel and the child
            // filters, and so lets OnAfterRenderAsync load their data.
            controlFilters = ComponentsFilters;
            StateHasChanged();
            // Components load now if any value was prepared or nothing is mandatory. Otherwise the
            // load waits until SetControlFilters has filled the children and can read their
            // values. isDatePreLoaded records that this load happened, so SetControlFilters does
            // not load a second time.
            if (filterList.Any() || !ComponentsFilters.Exists(x => x.IsManditory))
            {
                isDatePreLoaded = true;
                FilterLoaded.InvokeAsync();
                await LoadComponents.InvokeAsync(filterList);
            }
            StateHasChanged();
        }
        /// <summary>
        /// The filter components exist only once controlFilters has rendered, so their option data
        /// is loaded after that render.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            // The option data is fetched only once, and never when filter definitions were
            // missing.
            if (firstRender && controlFilters != null)
                await LoadFiltersData();
        }
        public async Task LoadFiltersData()
        {
            // Data for all filters of the control is requested in one call, keyed by the control's
            // Guid and the list of filter ids.
            var filtersData = await _controlConsumer.GetControlFiltersData(Guid.Parse(ControlId), ComponentsFilters.Select(x => x.Id).ToList(), "");
            // On failure nothing follows: the children get no data, FilterLoaded is not raised,
            // and a deferred first load never runs.
            if (filtersData.Success)
            {
                await SetControlFilters(filtersData.Data);
            }
        }
        /// <summary>
        /// Runs from Search and Refresh, and from SetControlFilters when no load happened during
        /// initialization.
        /// </summary>
        async Task GetFilterValuesAndGetComponentsData()
        {

            filterListModel = new List<FilterValueDto>();
            foreach (var item in Filters)
            {
                var filterValueItem = item.GetFilterValue();
                // A null from GetFilterValue means the filter has nothing to send, so it is left
                // out of the list.
                if (filterValueItem != null) filterListModel.Add(filterValueItem);
            }
            await LoadComponents.InvokeAsync(filterListModel);
        }
        public override string GetFilterJson()
        {
            filterListModel = new List<FilterValueDto>();
            foreach (var item in Filters)
            {
                var filterValueItem = item.GetFilterValue();
                if (filterValueItem != null) filterListModel.Add(filterValueItem);
            }
            // Returns null instead of an empty JSON array when no filter holds a value.
            if (!filterListModel.Any()) return null;
            return JsonConvert.SerializeObject(filterListModel);

        }

        private void SetFilter(string JsonFilter)
        {
            var result = JsonConvert.DeserializeObject<List<FilterValueDto>>(JsonFilter);
            //foreach filter find related filter setFiltervalue from result
            foreach (var filterItem in Filters)
            {
                // FilterId must be in the hyphenated "D" form, which is what the render passes in;
                // any other form throws here. Filters missing from the saved list are cleared, so
                // restoring replaces the whole state rather than merging with it.
                var filtervalue = result.FirstOrDefault(x => x.Id == Guid.ParseExact(filterItem.FilterId, "D"));
                if (filtervalue != null)
                    filterItem.SetSavedFilter(filtervalue);
                else
                    filterItem.ClearFilterValue();

           }    
            
        }

        /// <summary>
        /// Formats with en-US so the month abbreviation is always English, e.g. "05-Mar-2024". Any
        /// type other than StartDate or EndDate throws. The only caller skips None before
        /// calling.
        /// </summary>
        string GetDateTimeString(DateFilterTypeEnumDto DateType)
        {
            var enUSCulture = new CultureInfo("en-US");
            var strDate = "";
            switch (DateType)
            {
                case DateFilterTypeEnumDto.StartDate:
                    // Goes back 44 months, that is three years and eight months, from the local
                    // current time.
                    strDate = DateTime.Now.AddMonths(-44).ToString("dd-MMM-yyyy", enUSCulture);
                    break;
                case DateFilterTypeEnumDto.EndDate:
                    // AddMonths(0) leaves the current local date, so the default range ends today.
                    strDate = DateTime.Now.AddMonths(0).ToString("dd-MMM-yyyy", enUSCulture);
                    break;
                default:
                    throw new Exception("Can't predict this date filter type value");
            }
            return strDate;

        }

        private async Task SetControlFilters(List<GetFilterDtoUI> filters)
        {
            var tasks = new List<Task>();
            foreach (var filterItem in Filters)
            {
                // Filters for which the response holds no entry get null passed to LoadFilterData.
                var currentFilterData = filters.FirstOrDefault(x => x.ID == Guid.Parse(filterItem.FilterId));
                var loadFilter = filterItem.LoadFilterData(currentFilterData);
                tasks.Add(loadFilter);
            }
            // All children load at once. If any load faults, WhenAll rethrows, and FilterLoaded
            // and the deferred load below do not run.
            await Task.WhenAll(tasks);
            await FilterLoaded.InvokeAsync();
            // Reached only when OnInitializedAsync held back the first load for mandatory filters;
            // the children's freshly loaded values now drive it.
            if (!isDatePreLoaded) await GetFilterValuesAndGetComponentsData();


        }
        /// <summary>
        /// Mandatory filters split by type. Date filters count as date filters,
        /// everything else as non-date.
        /// </summary>
        Func<GetComponentFilterDto, bool> ManditoryNonDateFilter = (x => x.IsManditory && x.Type != FilterTypeEnumDto.Date);
        /// <summary>
        /// ManditoryDateFilter selects the date filters that get default values, and
        /// ManditoryNonDateFilter decides whether any defaults are given.
        /// </summary>
        Func<GetComponentFilterDto, bool> ManditoryDateFilter = (x => x.IsManditory && x.Type == FilterTypeEnumDto.Date);
        /// <summary>
        /// An explicit DateType wins. Otherwise the trimmed title is matched case-insensitively:
        /// start names give StartDate, end names give EndDate, and any other title gives
        /// None.
        /// </summary>
        private DateFilterTypeEnumDto GetDateFilterType(GetComponentFilterDto filter)
        {
            // With no explicit DateType the title decides, so a date filter titled " Date To "
            // trims to "Date To" and gives EndDate.
            if (filter.DateType is null)
            {
                if (!dateFilterNames.Any(y => filter.Title.Trim().Equals(y, StringComparison.OrdinalIgnoreCase)))
                {
                    return DateFilterTypeEnumDto.None;
                }
                else if (dateFilterNames.Take(4).Any(y => filter.Title.Trim().Equals(y, StringComparison.OrdinalIgnoreCase)))
                {
                    return DateFilterTypeEnumDto.StartDate;
                }
                else
                {
                    return DateFilterTypeEnumDto.EndDate;
                }

            }
            return filter.DateType.Value;
        }

        private async Task ShowDashboardConfigurationClicked()
        {
            // The JavaScript call is started and not awaited before the parent's action runs.
            _js.InvokeVoidAsync("togglecheckClass", UserDashBoardRef);
           ShowDashboardConfiguration();
        }
    }
}
