/*
 * Lets the user assemble the measure or dimension columns of a stream from a table's columns,
 * either by filling in a draft card or by picking from a suggestions panel. The parent passes the
 * source columns in tableColumns and the chosen ones in selectedColumns. Every add, delete and
 * card edit changes that same list object. After each such change, and on every parameter set,
 * UpdateAvailableColumns rebuilds the option lists from the source columns minus those already
 * chosen. ColumnType decides which column data types are offered, and Dimension also adds
 * description and drilldown pickers. After each add or delete, IsColumnEffected makes the next
 * render call a browser script that resizes the suggestions panel.
 */
using Dashboard.Dto.DynamicStream;
using Dashboard.Dto.Enums;
using Dashboard.Dto.Localization;
using Dashboard.UiComponents.Components.BaseComponents;
using Dashboard.UiComponents.Components.Loader;
using Humanizer;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Syncfusion.Blazor.DropDowns;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace Dashboard.UiComponents.Components.Stream.StreamConfiguration
{
    /// <summary>
    /// Adds and removes go straight into the list object the parent passed as selectedColumns, so
    /// the parent sees the new entries without any callback carrying them.
    /// </summary>
    public class StreamConfigurationColumnComponent : ComponentBase, INotificationService
    {
        /// <summary>
        /// Source columns of the table; when the list is empty, isDisabeled turns off the draft
        /// inputs, the pickers and the add button.
        /// </summary>
        [Parameter] public List<TableColumnsDto> tableColumns { get; set; } = new List<TableColumnsDto>();
        /// <summary>
        /// The parent may pass null here; OnParametersSet replaces it with an empty list before any
        /// of the list logic runs.
        /// </summary>
        [Parameter] public List<ColumnFieldDto> selectedColumns { get; set; } = new List<ColumnFieldDto>();
        /// <summary>
        /// Measure offers only Number columns; any other value offers non-number columns, and
        /// Dimension also shows description and drilldown pickers on every card.
        /// </summary>
        [Parameter] public DynamicStreamColumnTypeEnumDto ColumnType { get; set; }
        /// <summary>
        /// Raised with true only when ColumnType is Measure, after a column is added, suggested or
        /// deleted.
        /// </summary>
        [Parameter] public EventCallback<bool> ChangedCallback { get; set; }
        /// <summary>
        /// While null, the suggestions panel shows its loader; once it is set, AvailableSuggestions
        /// filters it against ColumnType and the chosen columns.
        /// </summary>
        [CascadingParameter] List<TableColumnSuggestionDto> TableSuggestions { get; set; }
        [CascadingParameter] public Func<string, string, bool, ValueTask<bool>> Confirm { get; set; }
        /// <summary>
        /// Called by AddColumn with a warning level, the newline-joined missing field labels and a
        /// localized title.
        /// </summary>
        [CascadingParameter] public Func<UiMessageLevelEnumDto, string, string, Task> ShowMessage { get; set; }

        /// <summary>
        /// Prefixes the "-cards" and "-suggestions" element ids and is passed to the
        /// ToggleTableSuggestions and UpdateSuggestionHeight scripts, so several instances on one
        /// page address only their own elements.
        /// </summary>
        private Guid UniqueId = Guid.NewGuid();

        /// <summary>
        /// Table columns not yet chosen and of the data type that ColumnType allows, sorted by
        /// name; these feed the draft column picker.
        /// </summary>
        private List<TableColumnsDto> availableColumns { get; set; } = new();
        /// <summary>
        /// Non-number table columns that no chosen column already uses as its description column,
        /// sorted by name.
        /// </summary>
        private List<TableColumnsDto> availableDescriptionColumns { get; set; } = new();
        /// <summary>
        /// Lightweight copies of the chosen columns that have a non-empty Id; these are offered as
        /// drilldown targets.
        /// </summary>
        private List<ColumnFieldDto> availableDrilldownColumns { get; set; } = new();
        /// <summary>
        /// Drilldown picks for the draft column. AddColumn copies this list, so resetting it
        /// afterwards leaves the stored column's list untouched.
        /// </summary>
        List<ColumnFieldDto> drilldownColumns = new();
        /// <summary>
        /// Set after a column is added, suggested or deleted; OnAfterRenderAsync reacts to it once
        /// and clears it.
        /// </summary>
        bool IsColumnEffected;
        [Inject] IJSRuntime _js { get; set; }
        string _columnName;
        [Inject] private IStringLocalizer<DashboardResource> Loc { get; set; }
        /// <summary>
        /// Every assignment runs Callback, including the reset in AddColumn, so the display names,
        /// and for Dimension the description column, are refilled from the new value.
        /// </summary>
        string columnName
        {
            get { return _columnName; }
            set
            {
                _columnName = value;
                Callback(value);
            }
        }

        /// <summary>
        /// Fills both display names from the raw column name. For example, "OrderDate" humanizes to
        /// "Order date", and the lower-case then title-case transform gives "Order Date". The
        /// Arabic field starts with the same text for the user to overwrite. For Dimension, the
        /// description column defaults to the chosen column itself.
        /// </summary>
        void Callback(string columnName)
        {
            displayNameEn = columnName.Humanize().Transform(To.LowerCase, To.TitleCase);
            displayNameAr = columnName.Humanize().Transform(To.LowerCase, To.TitleCase);

            if (ColumnType == DynamicStreamColumnTypeEnumDto.Dimension)
            {
                DescriptionColumnName = columnName;
            }
            StateHasChanged();
        }

        string DescriptionColumnName { get; set; }
        string displayNameAr { get; set; }
        string displayNameEn { get; set; }
        Guid? masterDimensionId { get; set; }

        /// <summary>
        /// Tied to tableColumns being empty, not null; a null list would throw here.
        /// </summary>
        bool isDisabeled => tableColumns.Count == 0;
        /// <summary>
        /// Suggestions whose stream column type matches ColumnType and whose ColumnName is not yet
        /// chosen. For example, if "Amount" is already chosen, a Measure suggestion named "Amount"
        /// drops out. If TableSuggestions is null, the result is an empty list.
        /// </summary>
        List<TableColumnSuggestionDto> AvailableSuggestions => TableSuggestions?.Where(x => x.StreamColumnType == ColumnType && selectedColumns?.Any(y => y.ColumnName == x.ColumnName) != true).ToList() ?? new();

        /// <summary>
        /// Renders a flex row that holds the draft card and one card per chosen column, followed by
        /// a collapsible suggestions panel. Sequence numbers are fixed literals per source position
        /// and repeat inside loops; Blazor's diffing relies on this, so new elements need new
        /// unique constants.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", "d-flex");
            __builder.OpenElement(2, "div");
            __builder.AddAttribute(3, "id", UniqueId.ToString() + "-cards");
            __builder.AddAttribute(4, "class", "row flex-grow-1");
            __builder.AddAttribute(5, "style", "height: fit-content;");

            __builder.OpenElement(6, "div");
            __builder.AddAttribute(7, "class", "col-lg-count-5 position-relative");
            __builder.OpenElement(8, "div");
            __builder.AddAttribute(9, "class", "card col-card-input");

            __builder.OpenElement(10, "select");
            __builder.AddAttribute(11, "disabled", isDisabeled);
            __builder.AddAttribute(12, "class", "form-select form-select-sm mb-1");
            __builder.AddAttribute(13, "value", BindConverter.FormatValue(columnName));
            // The binder assigns through the columnName setter, so choosing a column also refills
            // the draft display names.
            __builder.AddAttribute(14, "onchange", EventCallback.Factory.CreateBinder(this, __value => { columnName = __value; }, columnName));
            __builder.SetUpdatesAttributeName("value");
            // Hidden empty option; it acts as the placeholder shown while columnName is empty.
            __builder.OpenElement(15, "option");
            __builder.AddAttribute(16, "value", string.Empty);
            __builder.AddAttribute(17, "hidden");
            __builder.AddContent(18, Loc["Column"]);
            __builder.CloseElement();
            // The draft's own pick stays in this list, because it only leaves availableColumns
            // once AddColumn puts it into selectedColumns.
            foreach (var column in availableColumns)
            {
                __builder.OpenElement(19, "option");
                __builder.AddAttribute(20, "value", column.ColumnName);
                __builder.AddContent(21, column.ColumnName);
                __builder.CloseElement();
            }
            __builder.CloseElement();
            __builder.AddMarkupContent(22, "\r\n                ");

            __builder.OpenElement(23, "input");
            __builder.AddAttribute(24, "type", "text");
            __builder.AddAttribute(25, "disabled", isDisabeled);
            __builder.AddAttribute(26, "class", "form-control form-control-sm mb-1");
            __builder.AddAttribute(27, "placeholder", (string)Loc["DisplayNameEn"]);
            __builder.AddAttribute(28, "value", BindConverter.FormatValue(displayNameEn));
            __builder.AddAttribute(29, "onchange", EventCallback.Factory.CreateBinder(this, __value => { displayNameEn = __value; }, displayNameEn));
            __builder.SetUpdatesAttributeName("value");
            __builder.CloseElement();
            __builder.AddMarkupContent(30, "\r\n                ");

            __builder.OpenElement(31, "input");
            __builder.AddAttribute(32, "type", "text");
            __builder.AddAttribute(33, "disabled", isDisabeled);
            __builder.AddAttribute(34, "class", "form-control form-control-sm mb-1");
            __builder.AddAttribute(35, "placeholder", (string)Loc["DisplayNameAr"]);
            __builder.AddAttribute(36, "value", BindConverter.FormatValue(displayNameAr));
            __builder.AddAttribute(37, "onchange", EventCallback.Factory.CreateBinder(this, __value => { displayNameAr = __value; }, displayNameAr));
            __builder.SetUpdatesAttributeName("value");
            __builder.CloseElement();

            // Only dimensions get a description column picker and drilldown picks on the draft
            // card.
            if (ColumnType == DynamicStreamColumnTypeEnumDto.Dimension)
            {
                __builder.OpenElement(38, "select");
                __builder.AddAttribute(39, "disabled", isDisabeled);
                __builder.AddAttribute(40, "class", "form-select form-select-sm mb-1");
                __builder.AddAttribute(41, "value", BindConverter.FormatValue(DescriptionColumnName));
                // Callback sets this to the chosen column for Dimension, but the user can pick
                // another non-number column here.
                __builder.AddAttribute(42, "onchange", EventCallback.Factory.CreateBinder(this, __value => { DescriptionColumnName = __value; }, DescriptionColumnName));
                __builder.SetUpdatesAttributeName("value");
                __builder.OpenElement(43, "option");
                __builder.AddAttribute(44, "value", string.Empty);
                __builder.AddAttribute(45, "hidden");
                __builder.AddContent(46, Loc["Description column"]);
                __builder.CloseElement();
                foreach (var column in availableDescriptionColumns)
                {
                    __builder.OpenElement(47, "option");
                    __builder.AddAttribute(48, "value", column.ColumnName);
                    __builder.AddContent(49, column.ColumnName);
                    __builder.CloseElement();
                }
                __builder.CloseElement();
                __builder.AddMarkupContent(50, "\r\n                    ");

                // Checkbox multi-select over availableDrilldownColumns. Value, ValueChanged and
                // ValueExpression together make a two-way binding to drilldownColumns.
                __builder.OpenComponent<SfMultiSelect<List<ColumnFieldDto>, ColumnFieldDto>>(51);
                // Enabled whenever tableColumns is non-null, so this picker follows a different
                // rule from the isDisabeled inputs beside it.
                __builder.AddComponentParameter(52, "Enabled", tableColumns != null);
                __builder.AddComponentParameter(53, "CssClass", "mb-1");
                __builder.AddComponentParameter(54, "DataSource", (IEnumerable<ColumnFieldDto>)availableDrilldownColumns);
                __builder.AddComponentParameter(55, "Placeholder", (string)Loc["Drilldown"]);
                __builder.AddComponentParameter(56, "Mode", VisualMode.CheckBox);
                __builder.AddComponentParameter(57, "ShowDropDownIcon", true);
                __builder.AddComponentParameter(58, "Value", drilldownColumns);
                __builder.AddComponentParameter(59, "ValueChanged", EventCallback.Factory.Create<List<ColumnFieldDto>>(this, __value => { drilldownColumns = __value; }));
                __builder.AddComponentParameter(60, "ValueExpression", (Expression<Func<List<ColumnFieldDto>>>)(() => drilldownColumns));
                __builder.AddAttribute(61, "ChildContent", (RenderFragment)(childBuilder =>
                {
                    childBuilder.OpenComponent<MultiSelectTemplates<ColumnFieldDto>>(62);
                    childBuilder.AddAttribute(63, "NoRecordsTemplate", (RenderFragment)(templateBuilder =>
                    {
                        templateBuilder.OpenElement(64, "span");
                        templateBuilder.AddAttribute(65, "class", "norecord");
                        templateBuilder.AddContent(66, Loc["NoPredefinedDimensionsAvailable"]);
                        templateBuilder.CloseElement();
                    }));
                    childBuilder.CloseComponent();
                    childBuilder.AddMarkupContent(67, "\r\n                        ");
                    childBuilder.OpenComponent<MultiSelectFieldSettings>(68);
                    childBuilder.AddComponentParameter(69, "Text", "DisplayName");
                    childBuilder.CloseComponent();
                }));
                __builder.CloseComponent();
            }

            __builder.OpenElement(70, "div");
            __builder.AddAttribute(71, "class", "text-center");
            __builder.OpenElement(72, "button");
            __builder.AddAttribute(73, "disabled", isDisabeled);
            __builder.AddAttribute(74, "class", "btn btn-sm btn-primary btn-round");
            __builder.AddAttribute(75, "style", "width:fit-content");
            __builder.AddAttribute(76, "type", "button");
            // Runs validation and, if it passes, moves the draft into selectedColumns.
            __builder.AddAttribute(77, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => AddColumn()));
            __builder.OpenElement(78, "span");
            __builder.AddAttribute(79, "class", "icon");
            __builder.OpenComponent<SVGCrud>(80);
            __builder.AddComponentParameter(81, "SVGType", SVGCrud.SVGTypeEnum.Pluse);
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(82, "\r\n            ");

            __builder.OpenElement(83, "div");
            __builder.AddAttribute(84, "class", "bar-icos");
            __builder.AddAttribute(85, "style", "position: absolute;top: -6px;left: -7px;z-index: 6;");
            __builder.OpenElement(86, "a");
            __builder.AddAttribute(87, "disabled", isDisabeled);
            __builder.AddAttribute(88, "title", (string)Loc["Suggestions"]);
            __builder.AddAttribute(89, "style", "padding: 0.5px 5px;");
            // A plain string attribute rather than a Blazor event, so the browser runs the global
            // ToggleTableSuggestions function with this instance's id.
            __builder.AddAttribute(90, "onclick", "ToggleTableSuggestions('" + UniqueId.ToString() + "')");
            __builder.AddMarkupContent(91, "<svg height=\"15\" width=\"15\" viewBox=\"0 0 512 512\" xmlns=\"http://www.w3.org/2000/svg\" transform=\"matrix(0 -1 -1 0 0 0)\"><path d=\"M208 512a24.84 24.84 0 0 1-23.34-16l-39.84-103.6a16.06 16.06 0 0 0-9.19-9.19L32 343.34a25 25 0 0 1 0-46.68l103.6-39.84a16.06 16.06 0 0 0 9.19-9.19L184.66 144a25 25 0 0 1 46.68 0l39.84 103.6a16.06 16.06 0 0 0 9.19 9.19l103 39.63a25.49 25.49 0 0 1 16.63 24.1 24.82 24.82 0 0 1-16 22.82l-103.6 39.84a16.06 16.06 0 0 0-9.19 9.19L231.34 496A24.84 24.84 0 0 1 208 512Zm66.85-254.84ZM88 176a14.67 14.67 0 0 1-13.69-9.4l-16.86-43.840a7.28 7.28 0 0 0-4.21-4.21L9.4 101.69a14.67 14.67 0 0 1 0-27.38l43.84-16.86a7.31 7.31 0 0 0 4.21-4.21L74.16 9.79A15 15 0 0 1 86.23.11a14.67 14.67 0 0 1 15.46 9.29l16.86 43.84a7.31 7.31 0 0 0 4.21 4.21l43.84 16.86a14.67 14.67 0 0 1 0 27.38l-43.84 16.86a7.28 7.28 0 0 0-4.21 4.21l-16.86 43.84A14.67 14.67 0 0 1 88 176ZM400 256a16 16 0 0 1-14.93-10.26l-22.84-59.37a8 8 0 0 0-4.6-4.6l-59.37-22.84a16 16 0 0 1 0-29.86l59.37-22.84a8 8 0 0 0 4.6-4.6l22.67-58.95a16.45 16.45 0 0 1 13.17-10.57 16 16 0 0 1 16.86 10.15l22.84 59.37a8 8 0 0 0 4.6 4.6l59.37 22.84a16 16 0 0 1 0 29.86l-59.37 22.84a8 8 0 0 0-4.6 4.6l-22.84 59.37A16 16 0 0 1 400 256Z\" fill=\"currentColor\"></path></svg>");
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();

            // One card per chosen column. Its inputs write directly onto the column object, so
            // edits reach the parent's list without a callback.
            if (selectedColumns != null)
            {
                foreach (var col in selectedColumns)
                {
                    __builder.OpenElement(92, "div");
                    __builder.AddAttribute(93, "class", "col-lg-count-5");
                    __builder.OpenElement(94, "div");
                    __builder.AddAttribute(95, "class", "card col-card");

                    __builder.OpenElement(96, "select");
                    __builder.AddAttribute(97, "title", col.ColumnName);
                    __builder.AddAttribute(98, "disabled", isDisabeled);
                    __builder.AddAttribute(99, "class", "form-select form-select-sm mb-1");
                    // This picker has no value binding; the current choice is marked by the
                    // selected attribute on the options. A change goes through
                    // SelectedColumnChanged so that its type and the option lists stay in sync.
                    __builder.AddAttribute(100, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, x => SelectedColumnChanged(col, x, false)));
                    // availableColumns excludes every chosen column, so GetColumnAvailableColumns
                    // adds this card's own name back to keep it selectable.
                    foreach (var option in GetColumnAvailableColumns(col.ColumnName, false))
                    {
                        __builder.OpenElement(101, "option");
                        __builder.AddAttribute(102, "selected", col.ColumnName == option);
                        __builder.AddAttribute(103, "value", option);
                        __builder.AddContent(104, option);
                        __builder.CloseElement();
                    }
                    __builder.CloseElement();
                    __builder.AddMarkupContent(105, "\r\n                        ");

                    __builder.OpenElement(106, "input");
                    __builder.AddAttribute(107, "title", col.DisplayNameEn);
                    __builder.AddAttribute(108, "type", "text");
                    // The "invalid" class is added when the English name is empty or whitespace,
                    // to flag it without blocking edits.
                    __builder.AddAttribute(109, "class", "form-control form-control-sm mb-1 " + (string.IsNullOrWhiteSpace(col.DisplayNameEn) ? "invalid" : ""));
                    __builder.AddAttribute(110, "value", BindConverter.FormatValue(col.DisplayNameEn));
                    __builder.AddAttribute(111, "onchange", EventCallback.Factory.CreateBinder(this, __value => { col.DisplayNameEn = __value; }, col.DisplayNameEn));
                    __builder.SetUpdatesAttributeName("value");
                    __builder.CloseElement();
                    __builder.AddMarkupContent(112, "\r\n                        ");

                    __builder.OpenElement(113, "input");
                    __builder.AddAttribute(114, "title", col.DisplayNameAr);
                    __builder.AddAttribute(115, "type", "text");
                    // Same whitespace check as the English name, applied to the Arabic name.
                    __builder.AddAttribute(116, "class", "form-control form-control-sm mb-1 " + (string.IsNullOrWhiteSpace(col.DisplayNameAr) ? "invalid" : ""));
                    __builder.AddAttribute(117, "value", BindConverter.FormatValue(col.DisplayNameAr));
                    __builder.AddAttribute(118, "onchange", EventCallback.Factory.CreateBinder(this, __value => { col.DisplayNameAr = __value; }, col.DisplayNameAr));
                    __builder.SetUpdatesAttributeName("value");
                    __builder.CloseElement();

                    if (ColumnType == DynamicStreamColumnTypeEnumDto.Dimension)
                    {
                        __builder.OpenElement(119, "select");
                        __builder.AddAttribute(120, "title", col.DescriptionColumnName);
                        __builder.AddAttribute(121, "disabled", isDisabeled);
                        __builder.AddAttribute(122, "class", "form-select form-select-sm mb-1");
                        __builder.AddAttribute(123, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, x => SelectedColumnChanged(col, x, true)));
                        // The card's own description column is added back here for the same reason
                        // as the main column picker.
                        foreach (var option in GetColumnAvailableColumns(col.DescriptionColumnName, true))
                        {
                            __builder.OpenElement(124, "option");
                            __builder.AddAttribute(125, "selected", col.DescriptionColumnName == option);
                            __builder.AddAttribute(126, "value", option);
                            __builder.AddContent(127, option);
                            __builder.CloseElement();
                        }
                        __builder.CloseElement();
                        __builder.AddMarkupContent(128, "\r\n                            ");

                        __builder.OpenComponent<SfMultiSelect<List<ColumnFieldDto>, ColumnFieldDto>>(129);
                        __builder.AddComponentParameter(130, "CssClass", "mb-1");
                        // Filters out this card's own column by Id, so a column can't be picked as
                        // its own drilldown.
                        __builder.AddComponentParameter(131, "DataSource", availableDrilldownColumns.Where(x => x.Id != col.Id));
                        __builder.AddComponentParameter(132, "Placeholder", (string)Loc["DrilldownColumns"]);
                        __builder.AddComponentParameter(133, "Mode", VisualMode.CheckBox);
                        __builder.AddComponentParameter(134, "ShowDropDownIcon", true);
                        __builder.AddComponentParameter(135, "Value", col.DrilldownColumns);
                        // Replaces the column's drilldown list with the list the picker hands
                        // back.
                        __builder.AddComponentParameter(136, "ValueChanged", EventCallback.Factory.Create<List<ColumnFieldDto>>(this, __value => { col.DrilldownColumns = __value; }));
                        __builder.AddComponentParameter(137, "ValueExpression", (Expression<Func<List<ColumnFieldDto>>>)(() => col.DrilldownColumns));
                        __builder.AddAttribute(138, "ChildContent", (RenderFragment)(childBuilder =>
                        {
                            childBuilder.OpenComponent<MultiSelectTemplates<ColumnFieldDto>>(139);
                            childBuilder.AddAttribute(140, "NoRecordsTemplate", (RenderFragment)(templateBuilder =>
                            {
                                templateBuilder.OpenElement(141, "span");
                                templateBuilder.AddAttribute(142, "class", "norecord");
                                templateBuilder.AddContent(143, Loc["NoPredefinedDimensionsAvailable"]);
                                templateBuilder.CloseElement();
                            }));
                            childBuilder.CloseComponent();
                            childBuilder.AddMarkupContent(144, "\r\n                                ");
                            childBuilder.OpenComponent<MultiSelectFieldSettings>(145);
                            childBuilder.AddComponentParameter(146, "Text", "DisplayName");
                            childBuilder.CloseComponent();
                        }));
                        __builder.CloseComponent();
                    }

                    __builder.OpenElement(147, "div");
                    __builder.AddAttribute(148, "class", "text-center");
                    __builder.OpenElement(149, "button");
                    __builder.AddAttribute(150, "type", "button");
                    __builder.AddAttribute(151, "class", "btn btn-danger btn-sm btn-round");
                    __builder.AddAttribute(152, "style", "width:fit-content");
                    // Removes this card's column and strips it from the other columns' drilldown
                    // lists.
                    __builder.AddAttribute(153, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => DeleteColumn(col)));
                    __builder.OpenElement(154, "span");
                    __builder.AddAttribute(155, "class", "icon");
                    __builder.OpenComponent<SVGCrud>(156);
                    __builder.AddComponentParameter(157, "SVGType", SVGCrud.SVGTypeEnum.Delete);
                    __builder.CloseComponent();
                    __builder.CloseElement();
                    __builder.CloseElement();
                    __builder.CloseElement();
                    __builder.CloseElement();
                    __builder.CloseElement();
                }
            }
            __builder.CloseElement();
            __builder.AddMarkupContent(158, "\r\n    ");

            // The id is the one ToggleTableSuggestions and UpdateSuggestionHeight address; the
            // collapse classes keep the panel hidden until it is toggled.
            __builder.OpenElement(159, "div");
            __builder.AddAttribute(160, "id", UniqueId.ToString() + "-suggestions");
            __builder.AddAttribute(161, "class", "collapse collapse-horizontal");
            __builder.OpenElement(162, "div");
            __builder.AddAttribute(163, "class", "card d-flex flex-column overflow-auto ml-3 suggestion-width");
            __builder.AddAttribute(164, "style", "clear:both;");
            __builder.OpenComponent<LoaderBaseComponent>(165);
            __builder.AddComponentParameter(166, "LoaderType", LoaderTypeEnum.StreamSuggestions);
            // Shows the loader until the cascading suggestions arrive; a null list means they are
            // still loading, not that there are none.
            __builder.AddComponentParameter(167, "IsLoading", TableSuggestions == null);
            __builder.AddAttribute(168, "ChildContent", (RenderFragment)(childBuilder =>
            {
                // Read once into a local, so the count check and the loop use the same filtered
                // list.
                var suggestions = AvailableSuggestions;
                if (suggestions.Count > 0)
                {
                    childBuilder.OpenElement(169, "div");
                    childBuilder.AddAttribute(170, "class", "my-1 overflow-auto");
                    childBuilder.AddAttribute(171, "style", "margin-top: 7px !important;");
                    foreach (var item in suggestions)
                    {
                        // Display only; AddSuggestedColumn computes the same humanized text again
                        // for the new column's names.
                        var humanizedName = item.ColumnName.Humanize().Transform(To.LowerCase, To.TitleCase);
                        childBuilder.OpenElement(172, "div");
                        childBuilder.AddAttribute(173, "class", "card-suggestion-item");
                        childBuilder.OpenElement(174, "div");
                        childBuilder.AddAttribute(175, "class", "input-group flex-nowrap");
                        childBuilder.OpenElement(176, "span");
                        childBuilder.AddAttribute(177, "class", "input-group-text col-name-overflow");
                        childBuilder.AddAttribute(178, "title", humanizedName);
                        childBuilder.AddContent(179, humanizedName);
                        childBuilder.CloseElement();
                        childBuilder.AddMarkupContent(180, "\r\n                                    ");
                        childBuilder.OpenElement(181, "button");
                        childBuilder.AddAttribute(182, "class", "btn btn-sm btn-outline-dark min-w-35");
                        childBuilder.AddAttribute(183, "type", "button");
                        childBuilder.AddAttribute(184, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => AddSuggestedColumn(item)));
                        childBuilder.OpenElement(185, "span");
                        childBuilder.AddAttribute(186, "class", "icon");
                        childBuilder.OpenComponent<SVGCrud>(187);
                        childBuilder.AddComponentParameter(188, "SVGType", SVGCrud.SVGTypeEnum.Pluse);
                        childBuilder.CloseComponent();
                        childBuilder.CloseElement();
                        childBuilder.CloseElement();
                        childBuilder.CloseElement();
                        childBuilder.CloseElement();
                    }
                    childBuilder.CloseElement();
                    // Returning here skips the empty-state markup below.
                    return;
                }

                // Shown when no suggestion is left, whether none were loaded or all are already
                // chosen.
                childBuilder.OpenElement(189, "div");
                childBuilder.AddAttribute(190, "class", "d-flex flex-column h-100 justify-center text-center");
                childBuilder.OpenElement(191, "span");
                childBuilder.AddAttribute(192, "class", "icon icon-lg mb-2");
                childBuilder.OpenComponent<SVGCrud>(193);
                childBuilder.AddComponentParameter(194, "SVGType", SVGCrud.SVGTypeEnum.CommentSlash);
                childBuilder.CloseComponent();
                childBuilder.CloseElement();
                childBuilder.AddMarkupContent(195, "\r\n                        ");
                childBuilder.OpenElement(196, "p");
                childBuilder.AddAttribute(197, "class", "m-0 text-uppercase");
                childBuilder.AddContent(198, Loc["NoAvailableSuggestions"]);
                childBuilder.CloseElement();
                childBuilder.CloseElement();
            }));
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
        }

        /// <summary>
        /// Runs on the first render and whenever the parent renders again, so the option lists
        /// follow any new tableColumns or selectedColumns passed in.
        /// </summary>
        protected override void OnParametersSet()
        {
            selectedColumns ??= new List<ColumnFieldDto>();
            UpdateAvailableColumns();
        }

        /// <summary>
        /// Acts only after renders that follow an add, suggestion or delete; firstRender is not
        /// checked. The flag is cleared only after the script call finishes.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (IsColumnEffected)
            {
                await _js.InvokeVoidAsync("UpdateSuggestionHeight", UniqueId);
                IsColumnEffected = false;
            }
        }

        /// <summary>
        /// Adds the draft column. If validation fails, it shows the missing field labels and stops.
        /// Otherwise it builds the column, resets the draft and rebuilds the lists. For Measure it
        /// then notifies the parent, and finally it flags the suggestion panel resize.
        /// </summary>
        async Task AddColumn()
        {
            var validationMessages = ValidateColumn();

            if (validationMessages.Count != 0)
            {
                ShowMessage.Invoke(UiMessageLevelEnumDto.Warning, string.Join("\n", validationMessages), Loc["MissingFields"]);
                return;
            }

            // Both data types are looked up by name in tableColumns. Those names came from pickers
            // filled from that list. DescriptionColumnType stays null when no description column
            // is set, as with measures.
            var col = new ColumnFieldDto()
            {
                DisplayNameAr = displayNameAr,
                DisplayNameEn = displayNameEn,
                ColumnName = columnName,
                ColumnType = tableColumns.Find(x => x.ColumnName == columnName).ColumnType,
                DescriptionColumnName = DescriptionColumnName,
                DescriptionColumnType = !string.IsNullOrEmpty(DescriptionColumnName) ? tableColumns.Find(x => x.ColumnName == DescriptionColumnName).ColumnType : null,
                DrilldownColumns = drilldownColumns.ToList()
            };

            // Adding before UpdateAvailableColumns runs removes the new column from every picker's
            // options.
            selectedColumns.Add(col);
            displayNameAr = string.Empty;
            displayNameEn = string.Empty;
            // This assignment runs Callback, which for Dimension sets DescriptionColumnName to the
            // column name. The description reset therefore has to come after it.
            columnName = string.Empty;
            masterDimensionId = null;
            drilldownColumns = new List<ColumnFieldDto>();
            DescriptionColumnName = string.Empty;
            // Rebuilds the lists after the add and the draft reset; the new column becomes a
            // drilldown target only if it has a non-empty Id.
            UpdateAvailableColumns();
            // Only measure changes are reported to the parent.
            if (ColumnType == DynamicStreamColumnTypeEnumDto.Measure)
            {
                await ChangedCallback.InvokeAsync(true);
            }
            IsColumnEffected = true;
            StateHasChanged();
        }

        /// <summary>
        /// Adds a suggestion without validation. Both display names get the humanized name, and for
        /// Dimension the description column is the column itself with the same data type. The
        /// copied drilldown picks come from the current draft, and the draft itself is left as it
        /// is.
        /// </summary>
        async Task AddSuggestedColumn(TableColumnSuggestionDto Suggestion)
        {
            var displayName = Suggestion.ColumnName.Humanize().Transform(To.LowerCase, To.TitleCase);

            var col = new ColumnFieldDto()
            {
                DisplayNameAr = displayName,
                DisplayNameEn = displayName,
                ColumnName = Suggestion.ColumnName,
                DescriptionColumnName = ColumnType == DynamicStreamColumnTypeEnumDto.Dimension ? Suggestion.ColumnName : null,
                ColumnType = Suggestion.ColumnDataType,
                DescriptionColumnType = ColumnType == DynamicStreamColumnTypeEnumDto.Dimension ? Suggestion.ColumnDataType : null,
                DrilldownColumns = drilldownColumns.ToList()
            };

            selectedColumns.Add(col);
            UpdateAvailableColumns();
            if (ColumnType == DynamicStreamColumnTypeEnumDto.Measure)
            {
                await ChangedCallback.InvokeAsync(true);
            }
            IsColumnEffected = true;
            StateHasChanged();
        }

        /// <summary>
        /// Returns the localized labels of the required draft fields that are null or empty; an
        /// empty list means the draft is valid. For an untouched Dimension draft, it returns four
        /// labels: column, English name, Arabic name and description column. Whitespace-only names
        /// pass this check.
        /// </summary>
        List<string> ValidateColumn()
        {
            List<string> messages = new List<string>();

            if (string.IsNullOrEmpty(columnName))
            {
                messages.Add(Loc["Column"]);
            }
            if (string.IsNullOrEmpty(displayNameEn))
            {
                messages.Add(Loc["DisplayNameEn"]);
            }
            if (string.IsNullOrEmpty(displayNameAr))
            {
                messages.Add(Loc["DisplayNameAr"]);
            }
            if (ColumnType == DynamicStreamColumnTypeEnumDto.Dimension && string.IsNullOrEmpty(DescriptionColumnName))
            {
                messages.Add(Loc["Description column"]);
            }
            return messages;
        }

        /// <summary>
        /// Appends the given column to every chosen column's drilldown list, first creating any
        /// list that is null.
        /// </summary>
        void UpdateDrillDownColumnsAdd(ColumnFieldDto model)
        {
            foreach (var column in selectedColumns)
            {
                if (column.DrilldownColumns == null)
                    column.DrilldownColumns = new List<ColumnFieldDto>();
                column.DrilldownColumns.Add(model);
            }
        }

        /// <summary>
        /// Removes the column first, so the cleanup below and the rebuilt lists no longer see it;
        /// the column then reappears in the pickers.
        /// </summary>
        async Task DeleteColumn(ColumnFieldDto column)
        {
            selectedColumns.Remove(column);
            UpdateDrillDownColumnsDelete(column);
            UpdateAvailableColumns();
            if (ColumnType == DynamicStreamColumnTypeEnumDto.Measure)
            {
                await ChangedCallback.InvokeAsync(true);
            }
            IsColumnEffected = true;
            StateHasChanged();
        }

        /// <summary>
        /// Drilldown entries are matched by ColumnName, not by reference or Id, because they are
        /// copies of the chosen columns. At most one match is removed from each column's list.
        /// </summary>
        void UpdateDrillDownColumnsDelete(ColumnFieldDto model)
        {
            foreach (var column in selectedColumns)
            {
                if (column.DrilldownColumns != null)
                {
                    var drilldownColumnToDelete = column.DrilldownColumns.FirstOrDefault(x => x.ColumnName == model.ColumnName);
                    if (drilldownColumnToDelete != null)
                    {
                        column.DrilldownColumns.Remove(drilldownColumnToDelete);
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the three option lists from tableColumns and selectedColumns. For example, take
        /// a table with Id (Number), Name and City (both non-number), and a chosen Dimension Name
        /// whose description is Name. The column list is then [City], because Id is a number. The
        /// description list is also [City].
        /// </summary>
        void UpdateAvailableColumns()
        {
            var availableCols = tableColumns.Where(x => !selectedColumns.Exists(y => y.ColumnName == x.ColumnName));

            // This data type split is what keeps measures numeric and everything else non-numeric.
            availableCols = ColumnType == DynamicStreamColumnTypeEnumDto.Measure
                ? availableCols.Where(x => x.ColumnType == ColumnTypeEnumDto.Number)
                : availableCols.Where(x => x.ColumnType != ColumnTypeEnumDto.Number);

            availableColumns = availableCols.OrderBy(x => x.ColumnName).ToList();

            // Excludes only columns already used as a description, so a column chosen as a main
            // column can still be another column's description.
            availableDescriptionColumns = tableColumns.Where(x => !selectedColumns.Exists(y => y.DescriptionColumnName == x.ColumnName) && x.ColumnType != ColumnTypeEnumDto.Number).OrderBy(x => x.ColumnName).ToList();

            // The copies carry only Id, the two display names, ColumnName and
            // DescriptionColumnName, so the drilldown picker works on separate objects from the
            // chosen columns.
            availableDrilldownColumns = selectedColumns.Where(x => x.Id != Guid.Empty).Select(x => new ColumnFieldDto { Id = x.Id, DisplayNameAr = x.DisplayNameAr, DisplayNameEn = x.DisplayNameEn, ColumnName = x.ColumnName, DescriptionColumnName = x.DescriptionColumnName }).OrderBy(x => x.ColumnName).ToList();
        }

        /// <summary>
        /// Builds the option names for one card's picker. It starts from the description list or
        /// the column list, both of which exclude the card's own current value, and adds that value
        /// back when it is not null. It then sorts by the default string order. For example,
        /// available [City] plus own "Name" gives [City, Name].
        /// </summary>
        List<string> GetColumnAvailableColumns(string selectedColumn, bool isDiscription)
        {
            var list = isDiscription ? availableDescriptionColumns.Select(x => x.ColumnName).ToList() : availableColumns.Select(x => x.ColumnName).ToList();
            if (selectedColumn != null)
            {
                list.Add(selectedColumn);
            }
            list = list.Order().ToList();
            return list;
        }

        /// <summary>
        /// Writes the new name and its column's data type straight onto the shared model, then
        /// rebuilds the lists. The old column returns to every picker and the new one leaves them.
        /// </summary>
        void SelectedColumnChanged(ColumnFieldDto model, ChangeEventArgs args, bool isDiscription)
        {
            // Picks which of the model's two name and type pairs the change applies to.
            if (isDiscription)
            {
                model.DescriptionColumnName = args.Value.ToString();
                // The new name is looked up in tableColumns to take its data type; the option
                // values all come from that list.
                model.DescriptionColumnType = tableColumns.Find(x => x.ColumnName == model.DescriptionColumnName).ColumnType;
            }
            else
            {
                model.ColumnName = args.Value.ToString();
                model.ColumnType = tableColumns.Find(x => x.ColumnName == model.ColumnName).ColumnType;
            }
            // Rebuilding the lists here, not just re-rendering, is what moves the old and new
            // names between the pickers.
            UpdateAvailableColumns();
            StateHasChanged();
        }
    }
}
