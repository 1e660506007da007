/*
 * Shows a row of stream filter inputs behind a loader and gathers what the user entered in them.
 * When no filter definitions are passed in, OnInitializedAsync fetches them for StreamId and
 * reports a failed fetch through ShowMessage. Rendering lays out one text, date or multi-select
 * partial per definition. Each partial is pre-filled from the entry with the matching Id in
 * selectedFilterList and captured by reference into Filters. GetStreamFilterValues later asks each
 * live partial for its value and returns the non-null ones.
 */
using Dashboard.Dto.ApiResponse;
using Dashboard.Dto.Enums;
using Dashboard.Dto.Filters;
using Dashboard.UiComponents.Components.BaseComponents;
using Dashboard.UiComponents.Components.Loader;
using Dashboard.UiComponents.Consumers;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Dashboard.UiComponents.Components.Stream.StreamAnalysis.StreamBasicFilters
{
    public class StreamBasicFiltersMain : ComponentBase, INotificationService
    {
        [Inject] private FilterConsumer _filterConsumer { get; set; } = default!;

        [Parameter] public GetNewFiltersDetailsDto? StreamFilters { get; set; }
        [Parameter] public List<FilterValueDto>? selectedFilterList { get; set; }
        [Parameter] public Guid? StreamId { get; set; }
        [CascadingParameter] public Func<string, string, bool, ValueTask<bool>>? Confirm { get; set; }

        [CascadingParameter] public Func<Dashboard.Dto.Enums.UiMessageLevelEnumDto, string, string?, Task>? ShowMessage { get; set; }

        /// <summary>
        /// Each reference setter below appends to this list, so it holds every captured partial in
        /// capture order. Partials the renderer has since removed are dropped when values are
        /// collected.
        /// </summary>
        private List<StreamBaseFilter> Filters = new List<StreamBaseFilter>();
        /// <summary>
        /// These write-only properties serve only as reference-capture targets; assigning to any of
        /// them appends to Filters.
        /// </summary>
        private StreamBaseFilter streamTxtFilterRef
        {
            set
            {
                Filters.Add(value);
            }
        }
        private StreamBaseFilter streamDateFilterRef
        {
            set
            {
                Filters.Add(value);
            }
        }
        private StreamBaseFilter streamMultiSelectFilterRef
        {
            set
            {
                Filters.Add(value);
            }
        }
        /// <summary>
        /// Starts true and is cleared at the end of OnInitializedAsync whether the fetch succeeded,
        /// failed or was skipped, so the filters then render with whatever definitions are present.
        /// </summary>
        private bool IsLoading = true;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<LoaderBaseComponent>(0);
            builder.AddComponentParameter(1, "IsLoading", IsLoading);
            builder.AddComponentParameter(2, "LoaderType", LoaderTypeEnum.StreamBasicFilter);
            builder.AddAttribute(3, "ChildContent", (RenderFragment)BuildFilters);
            builder.CloseComponent();
        }

        private void BuildFilters(RenderTreeBuilder builder)
        {
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "row");

            // Each text filter takes the first saved value of the entry whose Id matches; with no
            // saved list or no matching entry it starts empty. A null StreamFilters or list
            // renders no text partials.
            foreach (NewTextFilterDto filter in StreamFilters?.TextFilters ?? new List<NewTextFilterDto>())
            {
                string? filterText = null;
                if (selectedFilterList != null && selectedFilterList.Count > 0)
                {
                    filterText = selectedFilterList.Find(s => s.Id == filter.Id)?.Values?[0];
                }

                builder.OpenElement(6, "div");
                builder.AddAttribute(7, "class", "col-md-3 col-12 mb-3");
                builder.OpenComponent<StreamTextFilterPartial>(8);
                builder.AddComponentParameter(9, "StreamFilter", filter);
                builder.AddComponentParameter(10, "filtertxt", filterText);
                // The three capture callbacks feed the setter properties above, which is how every
                // partial ends up in Filters.
                builder.AddComponentReferenceCapture(11, value => streamTxtFilterRef = (StreamTextFilterPartial)value);
                builder.CloseComponent();
                builder.CloseElement();
            }

            foreach (NewDateFilterDto filter in StreamFilters?.DateFilters ?? new List<NewDateFilterDto>())
            {
                DateTime? filterDate = null;
                if (selectedFilterList != null && selectedFilterList.Count > 0)
                {
                    string[]? values = selectedFilterList.Find(s => s.Id == filter.Id)?.Values;
                    // A missing entry, an empty array or an empty first value leaves the date
                    // unset. Otherwise the text is parsed with the invariant culture, which reads
                    // the "dd-MMM-yyyy" en-US text the date partial saves, and text that does not
                    // parse throws.
                    filterDate = values == null || values.Length <= 0 || string.IsNullOrEmpty(values[0].ToString())
                        ? null
                        : DateTime.Parse(values[0].ToString(), System.Globalization.CultureInfo.InvariantCulture);
                }

                builder.OpenElement(12, "div");
                builder.AddAttribute(13, "class", "col-md-3 col-12 mb-3");
                builder.OpenComponent<StreamDateFilterPartial>(14);
                builder.AddComponentParameter(15, "StreamFilter", filter);
                builder.AddComponentParameter(16, "filterDate", filterDate);
                builder.AddComponentReferenceCapture(17, value => streamDateFilterRef = (StreamDateFilterPartial)value);
                builder.CloseComponent();
                builder.CloseElement();
            }

            foreach (NewMultiSelectFilterDto filter in StreamFilters?.MultiSelectFilters ?? new List<NewMultiSelectFilterDto>())
            {
                // Saved selections are the Value parts of the matching entry's key-value pairs; a
                // missing list, entry or pair collection gives null rather than an empty sequence.
                IEnumerable<string>? savedValues = selectedFilterList?.Find(s => s.Id == filter.Id)?.SelectKeyValue?.Select(x => x.Value);

                builder.OpenElement(18, "div");
                builder.AddAttribute(19, "class", "col-md-3 col-12 mb-3");
                builder.OpenComponent<StreamMultiSelectFilterPartial>(20);
                builder.AddComponentParameter(21, "StreamFilter", filter);
                builder.AddComponentParameter(22, "SavedValues", savedValues);
                builder.AddComponentReferenceCapture(23, value => streamMultiSelectFilterRef = (StreamMultiSelectFilterPartial)value);
                builder.CloseComponent();
                builder.CloseElement();
            }

            builder.CloseElement();
        }

        protected override async Task OnInitializedAsync()
        {
            // Definitions passed in as a parameter are used as they are and no fetch happens;
            // without them and without StreamId nothing is fetched and no partials are rendered.
            if (StreamFilters == null)
            {
                //get Filter 
                if (StreamId.HasValue)
                {
                    CommonApiResponse<GetNewFiltersDetailsDto> apiResponse = await _filterConsumer.GetFiltersByDynamicStreamId(StreamId.Value, true);
                    if (apiResponse.Success)
                    {
                        StreamFilters = apiResponse.Data;
                    }
                    else
                    {
                        StreamFilters = null;
                        // On failure the definitions stay null, so after the error message the
                        // loader finishes with an empty row.
                        ShowMessage!.Invoke(Dashboard.Dto.Enums.UiMessageLevelEnumDto.Error, apiResponse.ErrorMessage, null);
                    }
                }
            }
            IsLoading = false;
        }

        public async Task<List<FilterValueDto>> GetStreamFilterValues()
        {
            // The parameter list is replaced by a new one built from the partials, so a saved
            // value survives only if a partial still reports it.
            selectedFilterList = new List<FilterValueDto>();
            // Partials the renderer has removed are dropped here, so Filters shrinks only at
            // collection time and keeps its capture order.
            Filters.RemoveAll(x => x.IsDisposed);

            foreach (StreamBaseFilter item in Filters)
            {
                // A partial that returns null adds nothing, so the result can be shorter than the
                // number of partials.
                FilterValueDto? value = item.GetFilterValue();
                if (value != null)
                {
                    selectedFilterList.Add(value);
                }
            }

            return selectedFilterList;
        }
    }
}
