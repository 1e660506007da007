/*
 * Renders a labelled text box for one stream filter and turns its contents into a
 * `FilterValueDto`. The parent's `filtertxt` fills the box on the first parameter pass. The box's
 * change callback then keeps `textValue` current. `GetFilterValue` reads `textValue` and returns
 * null when it is blank.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Dashboard.Dto.Filters;
using Dashboard.UiComponents.Components.BaseComponents;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;

namespace Dashboard.UiComponents.Components.Stream.StreamAnalysis.StreamBasicFilters
{
    public class StreamTextFilterPartial : StreamBaseFilter
    {
        private bool isLoading = true;

        /// <summary>
        /// Set to false after the first seeding so that later changes to `filtertxt` from the
        /// parent do not replace what the user has typed.
        /// </summary>
        private bool IsFirstLoading = true;

        [Parameter]  
        public NewTextFilterDto StreamFilter { get; set; }  
        
        [Parameter]  
        public string  filtertxt { get; set;  }
        public string textValue { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (StreamFilter is not null)
            {
                builder.OpenElement(0, "label");
                builder.AddContent(1, StreamFilter.LocalizedName);
                builder.CloseElement();
                builder.AddMarkupContent(2, "\n    ");
                builder.OpenComponent<InputText>(3);
                builder.AddComponentParameter(4, "class", "form-control");
                builder.AddComponentParameter(5, "Value", textValue);
                builder.AddComponentParameter(6, "ValueChanged",
                    EventCallback.Factory.Create<string>(this, value => { textValue = value; }));
                // `InputText` requires a `ValueExpression` to identify the bound field, and throws
                // if none is supplied.
                builder.AddComponentParameter(7, "ValueExpression", (Expression<Func<string>>)(() => textValue));
                builder.CloseComponent();
            }
        }

        protected override void OnParametersSet()
        {
            // On the first pass `textValue` is normally still blank, so this branch runs then. It
            // clears the flag even when `filtertxt` is null, which leaves the box empty.
            if(String.IsNullOrWhiteSpace(textValue) && IsFirstLoading)
            {
                textValue = filtertxt;
                IsFirstLoading = false;

            }
            base.OnParametersSet();
        }

        public override FilterValueDto GetFilterValue()
        {
            // Whitespace-only input counts as no filter. Otherwise the text is sent exactly as
            // typed, untrimmed, as the single entry of `Values`.
            if (!String.IsNullOrWhiteSpace(textValue))
            {
                var response = new FilterValueDto
                {
                    Id = StreamFilter.Id,
                    Type = (FilterTypeEnumDto)StreamFilter.FilterType,
                    Values = new[] { textValue },
                    SelectKeyValue = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>>()
                };
                return response;
            }

            return  null;
        }
    }
}
