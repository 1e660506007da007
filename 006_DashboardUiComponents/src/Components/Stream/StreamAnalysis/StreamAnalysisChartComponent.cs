/*
 * Loads one analysis by component id, then its stream's details, the stream's columns and the
 * analysis control. Each failed call is reported through ShowMessage, and whatever succeeded is
 * kept. A loader shows until the analysis arrives; then a header whose Save button submits the
 * EditForm by id, a configuration column and a chart column render. The axis helpers and option
 * lists are public members of the instance the chart-type form receives as a cascading value.
 * After rendering, two flags pass the filter its parameters once more and load the chart once.
 * Save checks the filter query, gathers stream filter values, posts the analysis and reloads the
 * chart.
 */
using Dashboard.Dto.AnalysisComponent;
using Dashboard.Dto.Controls;
using Dashboard.Dto.DataRequest;
using Dashboard.Dto.DynamicStream;
using Dashboard.Dto.Enums;
using Dashboard.Dto.Localization;
using Dashboard.UiComponents.Components.BaseComponents;
using Dashboard.UiComponents.Components.Charts;
using Dashboard.UiComponents.Components.Loader;
using Dashboard.UiComponents.Components.Stream.StreamAnalysis.ChartConfiguration;
using Dashboard.UiComponents.Components.Stream.StreamAnalysis.StreamBasicFilters;
using Dashboard.UiComponents.Consumers;
using Dashboard.UiComponents.Helpers;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;

namespace Dashboard.UiComponents.Components.Stream.StreamAnalysis
{
    /// <summary>
    /// One analysis in a slot of StreamAnalysisDetailsComponent: its configuration panel (the form
    /// of its chart type, which gets this component as the cascading Parent, and the query-builder
    /// filter and the stream's filters) beside a preview of its chart. Save posts the analysis and reloads the preview.
    /// </summary>
    public class StreamAnalysisChartComponent : ComponentBase, INotificationService
    {
        /// <summary>
        /// Nullable so a parent may leave it unbound; Save invokes it only when set.
        /// </summary>
        [Parameter] public EventCallback<AnalysisComponentDto>? Updated { get; set; }
        /// <summary>
        /// Called with this component's id by the header's close button; an unset delegate makes
        /// the button do nothing.
        /// </summary>
        [Parameter] public Action<Guid> Close { get; set; }
        [Parameter] public Guid AnalysisComponentId { get; set; }
        [CascadingParameter] public Func<string, string, bool, ValueTask<bool>> Confirm { get; set; }
        /// <summary>
        /// An ancestor must cascade it, since every success, progress, warning and error message
        /// here goes through it with null as the third argument.
        /// </summary>
        [CascadingParameter] public Func<UiMessageLevelEnumDto, string, string, Task> ShowMessage { get; set; }
        [Inject] private IStringLocalizer<DashboardResource> Loc { get; set; }
        [Inject] private StreamAnalysisConsumer _streamAnalysisConsumer { get; set; }
        [Inject] private StreamConsumer _streamConsumer { get; set; }

        /// <summary>
        /// Null until OnInitializedAsync loads it, and still null when that load fails; the loader
        /// and the card both key on this.
        /// </summary>
        public AnalysisComponentDetailsDto analysisComponent { get; set; }
        public List<(LimitResultModeEnumDto, string)> LimitResultOperations { get; } = EnumHelper.GetEnumList<LimitResultModeEnumDto>();

        private DynamicStreamDetailsViewModel stream;
        private List<TableColumnsDto> tableColumns;
        private ControlWithComponentsDto control;
        private ComponentDataDto chartComponent;
        /// <summary>
        /// Set by the reference captures in the render tree, so each stays null until its child
        /// first renders. The chart reference also stays null while the control or its component is
        /// missing.
        /// </summary>
        private MainChartComponent chart;
        private StreamAnalysisFilter filter;
        private StreamBasicFiltersMain streamFilters;
        /// <summary>
        /// True means nothing is left to load. It is set up front for analyses lacking the axes,
        /// and after the first LoadData otherwise.
        /// </summary>
        private bool chartLoaded;
        /// <summary>
        /// Limits the extra render that re-passes the filter's parameters to once.
        /// </summary>
        private bool filterBound;

        /// <summary>
        /// A chart type not in this map gets no form, while the query filter and stream filters
        /// below still render.
        /// </summary>
        private static readonly Dictionary<ChartTypeEnumDto, Type> FormConfigurations = new()
        {
            { ChartTypeEnumDto.PieChart, typeof(PieChartFormConfiguration) },
            { ChartTypeEnumDto.ColumnChart, typeof(ColumnChartFormConfiguration) },
            { ChartTypeEnumDto.StackedChart, typeof(StackedChartFormConfiguration) },
            { ChartTypeEnumDto.ColumnWithLineChart, typeof(ColumnWithLineChartFormConfiguration) },
            { ChartTypeEnumDto.LineChart, typeof(LineChartFormConfiguration) },
            { ChartTypeEnumDto.SankeyDiagram, typeof(SankeyDiagramFormConfiguration) },
            { ChartTypeEnumDto.DonutChart, typeof(DonutChartFormConfiguration) },
            { ChartTypeEnumDto.SplitPackedBubbleChart, typeof(SplitPackedBubbleChartFormConfiguration) },
            { ChartTypeEnumDto.HeatMapChart, typeof(HeatmapChartFormConfiguration) },
        };

        /// <summary>
        /// A missing stream gives empty lists, so the helpers below work before stream details load
        /// or after that call fails.
        /// </summary>
        private List<ColumnFieldDto> Dimensions => stream?.Dimensions ?? new List<ColumnFieldDto>();
        private List<ColumnFieldDto> DateDimensions => stream?.DateDimensions ?? new List<ColumnFieldDto>();
        private List<ColumnFieldDto> Measures => stream?.Measures ?? new List<ColumnFieldDto>();

        /// <summary>
        /// Each read builds a new list in the order dimensions, date dimensions, then measures.
        /// </summary>
        public List<ColumnFieldDto> DimensionsAndDateDimensions => Dimensions.Concat(DateDimensions).ToList();

        public List<ColumnFieldDto> DimensionsAndDateDimensionsAndMeasures => DimensionsAndDateDimensions.Concat(Measures).ToList();

        /// <summary>
        /// Swapping needs both X axes chosen.
        /// </summary>
        public bool IsSwapAxisDisables => analysisComponent.FirstXAxisId is null || analysisComponent.FirstXAxisId == Guid.Empty || analysisComponent.SecondXAxisId == Guid.Empty;

        /// <summary>
        /// Every calculation for a number column as Y axis; only the counts for any other column.
        /// </summary>
        public List<(MeasureCalculationEnumDto, string)> GetMesuresByColumnType()
        {
            // yAxis is null when no column has YAxisId, and then only Count and CountDistinct are
            // offered.
            var yAxis = DimensionsAndDateDimensionsAndMeasures.FirstOrDefault(x => x.Id == analysisComponent.YAxisId);
            return EnumHelper.GetEnumList<MeasureCalculationEnumDto>()
                .Where(x => yAxis?.ColumnType == ColumnTypeEnumDto.Number || x.Enum == MeasureCalculationEnumDto.Count || x.Enum == MeasureCalculationEnumDto.CountDistinct)
                .Select(x => (x.Enum, x.DisplayName))
                .ToList();
        }

        /// <summary>
        /// Date grouping applies only while one of the X axes is a date dimension.
        /// </summary>
        public bool IsDateDimentionChosen()
        {
            // False while the stream is missing, since DateDimensions is then empty.
            return DateDimensions.Any(x => x.Id == analysisComponent.FirstXAxisId || x.Id == analysisComponent.SecondXAxisId);
        }

        public void SwapXAxis()
        {
            // A null first axis moves to the second as Guid.Empty. For example, first null and
            // second A give first A and second Guid.Empty.
            var first = analysisComponent.FirstXAxisId;
            analysisComponent.FirstXAxisId = analysisComponent.SecondXAxisId;
            analysisComponent.SecondXAxisId = first ?? Guid.Empty;
        }

        /// <summary>
        /// The second X axis is cleared when it is the column just chosen as first.
        /// </summary>
        public void FirstX_AxisChanged(Guid? id)
        {
            analysisComponent.FirstXAxisId = id;
            // Choosing the column that was second, say first A and second B then choosing B, gives
            // first B and second Guid.Empty rather than B twice.
            if (analysisComponent.SecondXAxisId == id)
            {
                analysisComponent.SecondXAxisId = Guid.Empty;
            }
        }

        protected override async Task OnInitializedAsync()
        {
            // The analysis must load first because the later calls need its DynamicStreamId; a
            // failure here stops the whole load.
            var analysisResponse = await _streamAnalysisConsumer.GetStreamAnalysisByComponentId(AnalysisComponentId);
            if (!analysisResponse.Success)
            {
                ShowMessage(UiMessageLevelEnumDto.Error, analysisResponse.ErrorMessage, null);
                return;
            }
            analysisComponent = analysisResponse.Data;
            // The API builds no chart query without the axes the form requires (a new analysis
            // has none yet): such a chart is not loaded now, only after Save.
            chartLoaded = analysisComponent.YAxisId == null || analysisComponent.FirstXAxisId == null
                || (analysisComponent.ChartType == ChartTypeEnumDto.SankeyDiagram && analysisComponent.SecondXAxisId == Guid.Empty);

            // Each later call reports its own failure and leaves its field null, so the form still
            // renders with what loaded.
            var streamResponse = await _streamConsumer.GetStreamDetails(analysisComponent.DynamicStreamId);
            if (streamResponse.Success)
                stream = streamResponse.Data;
            else
                ShowMessage(UiMessageLevelEnumDto.Error, streamResponse.ErrorMessage, null);

            var columnsResponse = await _streamConsumer.GetColumnsByStreamId(analysisComponent.DynamicStreamId);
            if (columnsResponse.Success)
                tableColumns = columnsResponse.Data;
            else
                ShowMessage(UiMessageLevelEnumDto.Error, columnsResponse.ErrorMessage, null);

            var controlResponse = await _streamAnalysisConsumer.GetAnalysisControlByComponentId(AnalysisComponentId);
            if (controlResponse.Success)
            {
                control = controlResponse.Data;
                // Prefers the component whose id matches, else the control's first. With an empty
                // list it stays null, and the preview is not rendered.
                chartComponent = control?.ComponentList.FirstOrDefault(x => x.Id == AnalysisComponentId) ?? control?.ComponentList.FirstOrDefault();
            }
            else
                ShowMessage(UiMessageLevelEnumDto.Error, controlResponse.ErrorMessage, null);
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            // StreamAnalysisFilter applies BindFilterJson only once its builder exists, after its
            // first render: the parameters are handed on once more then.
            if (filter != null && !filterBound)
            {
                filterBound = true;
                // This re-render runs OnAfterRenderAsync again, where filterBound, now true, stops
                // a loop.
                StateHasChanged();
            }
            // MainChartComponent loads only when told to, once its reference exists.
            if (chart != null && !chartLoaded)
            {
                chartLoaded = true;
                // An analysis without stream filters loads with a new empty value.
                await chart.LoadData(analysisComponent.StreamFilters ?? new());
            }
        }

        private async Task Save()
        {
            // With no filter reference the check is skipped; only a filter reporting an invalid
            // query stops the save.
            if (filter != null && !filter.IsQueryValid)
            {
                ShowMessage(UiMessageLevelEnumDto.Warning, Loc["InvalidQuery"], null);
                return;
            }
            ShowMessage(UiMessageLevelEnumDto.ShowInProgress, "", null);
            if (streamFilters != null)
            {
                // The current stream filter values go into the model before posting, so the saved
                // analysis and the chart reload use the same filters.
                analysisComponent.StreamFilters = await streamFilters.GetStreamFilterValues();
            }
            var response = await _streamAnalysisConsumer.UpdateAnalysisComponent(analysisComponent);
            if (response.Success)
            {
                ShowMessage(UiMessageLevelEnumDto.Success, Loc["AnalysisUpdated"], null);
                // The parent gets the analysis the API returned, not the local model, before the
                // chart reloads.
                if (Updated.HasValue)
                {
                    await Updated.Value.InvokeAsync(response.Data);
                }
                if (chart != null)
                {
                    // This also loads a chart skipped at start for lacking axes, since chartLoaded
                    // stays true for it and OnAfterRenderAsync never loads it.
                    await chart.LoadData(analysisComponent.StreamFilters ?? new());
                }
            }
            else
            {
                ShowMessage(UiMessageLevelEnumDto.Error, response.ErrorMessage, null);
            }
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<LoaderBaseComponent>(0);
            // True until the analysis arrives, and it stays true when that load fails.
            builder.AddComponentParameter(1, "IsLoading", analysisComponent == null);
            builder.AddComponentParameter(2, "LoaderType", LoaderTypeEnum.Chart);
            builder.AddAttribute(3, "ChildContent", (RenderFragment)BuildCard);
            builder.CloseComponent();
        }

        private void BuildCard(RenderTreeBuilder builder)
        {
            // The loader renders its content while loading too; there is nothing to show before
            // the analysis arrives, or when its load failed.
            if (analysisComponent == null)
                return;

            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "analysis-component-card");

            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "d-flex justify-content-between align-items-center mb-2");
            builder.OpenElement(4, "h5");
            builder.AddAttribute(5, "class", "mb-0");
            builder.AddContent(6, analysisComponent.Name);
            builder.CloseElement();
            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "action-btn-list");
            builder.OpenElement(9, "button");
            builder.AddAttribute(10, "class", "btn btn-sm btn-primary");
            builder.AddAttribute(11, "type", "submit");
            // The button sits outside the EditForm and submits it through the form attribute. This
            // id must match the one given to EditForm below, so Save runs via OnValidSubmit.
            builder.AddAttribute(12, "form", $"analysis-{AnalysisComponentId}");
            builder.OpenElement(13, "span");
            builder.AddAttribute(14, "class", "icon");
            builder.OpenComponent<SVGCrud>(15);
            builder.AddComponentParameter(16, "SVGType", SVGCrud.SVGTypeEnum.Save);
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddContent(17, Loc["Save"].Value);
            builder.CloseElement();
            builder.OpenElement(18, "button");
            builder.AddAttribute(19, "class", "btn btn-sm btn-outline-secondary");
            builder.AddAttribute(20, "type", "button");
            builder.AddAttribute(21, "title", Loc["Close"].Value);
            builder.AddAttribute(22, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => Close?.Invoke(AnalysisComponentId)));
            builder.AddContent(23, "×");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(24, "div");
            builder.AddAttribute(25, "class", "row g-2");
            builder.OpenElement(26, "div");
            builder.AddAttribute(27, "class", "col-lg-4 col-12");
            builder.OpenComponent<EditForm>(28);
            builder.AddComponentParameter(29, "id", $"analysis-{AnalysisComponentId}");
            builder.AddComponentParameter(30, "Model", analysisComponent);
            // OnValidSubmit calls Save only after data-annotation validation of the model passes.
            builder.AddComponentParameter(31, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, Save));
            // The EditContext argument is ignored; the configuration is built from this
            // component's own state.
            builder.AddComponentParameter(32, "ChildContent", (RenderFragment<EditContext>)(context => BuildConfiguration));
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(33, "div");
            builder.AddAttribute(34, "class", "col-lg-8 col-12");
            // The preview needs both the control and one of its components; without either, the
            // column stays empty and nothing loads.
            if (control != null && chartComponent != null)
            {
                builder.OpenComponent<CascadingValue<ControlConfigurationDto>>(35);
                // A control without configuration cascades an empty one to the chart.
                builder.AddComponentParameter(36, "Value", control.Configuration ?? new ControlConfigurationDto());
                builder.AddComponentParameter(37, "ChildContent", (RenderFragment)(chartBuilder =>
                {
                    chartBuilder.OpenComponent<MainChartComponent>(38);
                    chartBuilder.AddComponentParameter(39, "Control", control);
                    chartBuilder.AddComponentParameter(40, "Component", chartComponent);
                    chartBuilder.AddComponentParameter(41, "IsAnalysis", true);
                    // Each render reassigns chart, and OnAfterRenderAsync loads it once it is set.
                    chartBuilder.AddComponentReferenceCapture(42, reference => chart = (MainChartComponent)reference);
                    chartBuilder.CloseComponent();
                }));
                builder.CloseComponent();
            }
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        private void BuildConfiguration(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DataAnnotationsValidator>(0);
            builder.CloseComponent();
            builder.OpenComponent<ValidationSummary>(1);
            builder.CloseComponent();
            // The chart-type form receives this instance here, which is how it reaches the axis
            // helpers and option lists.
            builder.OpenComponent<CascadingValue<StreamAnalysisChartComponent>>(2);
            builder.AddComponentParameter(3, "Value", this);
            builder.AddComponentParameter(4, "ChildContent", (RenderFragment)(formBuilder =>
            {
                if (FormConfigurations.TryGetValue(analysisComponent.ChartType, out var formType))
                {
                    // The form is opened by its type with no parameters, so it draws everything
                    // from the cascade.
                    formBuilder.OpenComponent(5, formType);
                    formBuilder.CloseComponent();
                }
            }));
            builder.CloseComponent();

            builder.OpenElement(6, "label");
            builder.AddAttribute(7, "class", "form-label");
            builder.AddContent(8, Loc["QueryCondition"].Value);
            builder.CloseElement();
            builder.OpenComponent<StreamAnalysisFilter>(9);
            builder.AddComponentParameter(10, "Columns", tableColumns);
            // The saved JSON seeds the query builder. Its edits come back through
            // BindFilterJsonChanged, and the generated query text through FilterQueryChanged, both
            // into the model Save posts.
            builder.AddComponentParameter(11, "BindFilterJson", analysisComponent.FilterConditionJson);
            builder.AddComponentParameter(12, "BindFilterJsonChanged", EventCallback.Factory.Create<string>(this, json => analysisComponent.FilterConditionJson = json));
            // An Action rather than an EventCallback, so updating FilterCondition triggers no
            // re-render of this component.
            builder.AddComponentParameter(13, "FilterQueryChanged", new Action<string>(query => analysisComponent.FilterCondition = query));
            builder.AddComponentReferenceCapture(14, reference => filter = (StreamAnalysisFilter)reference);
            builder.CloseComponent();
            builder.OpenComponent<StreamBasicFiltersMain>(15);
            builder.AddComponentParameter(16, "StreamId", (Guid?)analysisComponent.DynamicStreamId);
            // Seeded from the saved filters. Save reads the current values back through the
            // captured reference, not a change callback.
            builder.AddComponentParameter(17, "selectedFilterList", analysisComponent.StreamFilters);
            builder.AddComponentReferenceCapture(18, reference => streamFilters = (StreamBasicFiltersMain)reference);
            builder.CloseComponent();
        }
    }
}
