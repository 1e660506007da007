/*
 * Renders a labelled multi-select over the filter's option list and converts the selected options
 * into display-text/id pairs for the query. `SavedValues` seeds the selection once, when it is
 * non-empty. From then on `SelectionIds` is replaced by the multi-select's change callback.
 * `GetFilterValue` maps those ids back to the options in `StreamFilter.Values`, and returns null
 * when nothing is selected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dashboard.Dto.Filters;
using Dashboard.UiComponents.Components.BaseComponents;
using Dashboard.UiComponents.Components.InputCopmonents;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;


namespace Dashboard.UiComponents.Components.Stream.StreamAnalysis.StreamBasicFilters
{
    public class StreamMultiSelectFilterPartial : StreamBaseFilter
    {
        /// <summary>
        /// Holds the ids of the chosen options, which are matched against `SelectListDto.Id` in
        /// `GetFilterValue`.
        /// </summary>
        List<string> SelectionIds { get; set; } = new List<string>();

        [Parameter]
        public NewMultiSelectFilterDto StreamFilter { get; set; }

        [Parameter]
        public IEnumerable<string> SavedValues { get; set; }



        bool IsFirstLoading = true;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (StreamFilter is not null)
            {
                builder.OpenElement(0, "label");
                builder.AddContent(1, StreamFilter.LocalizedName);
                builder.CloseElement();
                builder.AddMarkupContent(2, "\n    ");
                builder.OpenComponent<MultiSelectComponent<SelectListDto, string>>(3);
                builder.AddComponentParameter(4, "SelectAll", true);
                // The option's `Id` is what gets stored in the selection, while `Value` is only
                // the text shown to the user.
                builder.AddComponentParameter(5, "IdSelector", new Func<SelectListDto, string>(p => p.Id));
                builder.AddComponentParameter(6, "TextSelector", new Func<SelectListDto, string>(p => p.Value));
                builder.AddComponentParameter(7, "DataSource", StreamFilter.Values);
                builder.AddComponentParameter(8, "SelectedValues", SelectionIds);
                builder.AddComponentParameter(9, "SelectedValuesChanged",
                    EventCallback.Factory.Create<List<string>>(this, value => { SelectionIds = value; }));
                builder.CloseComponent();
            }
        }

        protected override void OnParametersSet()
        {
            // A null or empty `SavedValues` does not count as the first load, so a later parameter
            // pass carrying saved ids can still seed the selection.
            if (SavedValues?.Count() > 0 && IsFirstLoading)
            {
                SelectionIds = SavedValues.ToList();
                IsFirstLoading = false;
            }
            base.OnParametersSet();
        }

        public override FilterValueDto GetFilterValue()
        {
            if (SelectionIds.Count == 0)
            {
                return null;
            }

            // Keeps the options in their source order. Selected ids that match no option in
            // `Values` are silently dropped.
            var tags = StreamFilter.Values.Where(x => SelectionIds.Contains(x.Id));
            if(tags is null)
            {
                return null;
            }

            var keyValuePair = tags.Select(x => {
                var id = x.Id;
                // Strips a trailing ".0" so that an id such as "12.0" is sent as "12", while
                // "12.5" is left unchanged.
                if (id.EndsWith(".0")) {
                    id = x.Id.Split(".")[0];
                } 
                // Each pair has the option's display text as its key and the id as its value.
                return new KeyValuePair<string, string>(x.Value, id); }).ToList();

            // A multi-select filter carries its result in `SelectKeyValue` and sends an empty
            // `Values` array.
            var response = new FilterValueDto
            {
                Id = StreamFilter.Id,
                Type = (FilterTypeEnumDto)StreamFilter.FilterType,
                Values = System.Array.Empty<string>(),
                SelectKeyValue = keyValuePair,
                OnTheRunColumnName = "",

            };
            return response;
        }
    }
}
