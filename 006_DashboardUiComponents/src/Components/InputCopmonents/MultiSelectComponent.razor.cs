/*
 * Wraps two different multi-select controls behind one set of parameters and one
 * SelectedValues/SelectedValuesChanged pair. With EnableVirtualization, a Syncfusion SfMultiSelect
 * in checkbox mode lists SelectListDto entries from dataSourceOfMultiple. Otherwise a MudBlazor
 * MudSelect lists DataSource, using IdSelector for each item's value and TextSelector for its
 * label. Either control reports changes to HandleSelectedValuesChanged, which stores the new list
 * and passes it to the parent.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using Syncfusion.Blazor.DropDowns;
using Dashboard.Dto.Filters;
using Dashboard.Dto.Localization;

namespace Dashboard.UiComponents.Components.InputCopmonents
{
    public class MultiSelectComponent<TItem, TValue> : ComponentBase
    {
        [Parameter] public string Id { get; set; } = "";
        [Parameter] public string Label { get; set; } = "Select an item";
        [Parameter] public bool IsSmall { get; set; }
        [Parameter] public bool EnableVirtualization { get; set; }
        [Parameter] public string AdornmentIcon { get; set; }
        [Parameter] public string CssItem { get; set; }
        [Parameter] public string BackGroundColor { get; set; }
        [Inject] private IStringLocalizer<DashboardResource> Loc { get; set; }            
        [Parameter] public List<TItem> DataSource { get; set; }
        [Parameter] public List<TValue> SelectedValues { get; set; }
        [Parameter] public bool SelectAll { get; set; }        
        [Parameter] public EventCallback<List<TValue>> SelectedValuesChanged { get; set; }
        [Parameter] public Func<TItem, TValue> IdSelector { get; set; }
        [Parameter] public Func<TItem, string> TextSelector { get; set; }
        [Parameter] public Func<TValue, string> Converter { get; set; }

        List<SelectListDto> dataSourceOfMultiple { get; set; }

        private SfMultiSelect<List<TValue>, SelectListDto> MultiSelectObj;

        protected override void OnInitialized()
        {

        }

        /// <summary>
        /// Copies the incoming values into a new list with ToList, so SelectedValues does not share
        /// the control's own collection. It then raises SelectedValuesChanged for the parent's
        /// binding and re-renders so the control gets the updated list.
        /// </summary>
        private async Task HandleSelectedValuesChanged(IEnumerable<TValue> values)
        {
            SelectedValues = values.ToList();
            await SelectedValuesChanged.InvokeAsync(SelectedValues);
            StateHasChanged();
        }

        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            if (EnableVirtualization)
            {
                __builder.OpenComponent<SfMultiSelect<List<TValue>, SelectListDto>>(0);
                __builder.AddComponentParameter(1, "Placeholder", "");
                __builder.AddComponentParameter(2, "Mode", VisualMode.CheckBox);
                __builder.AddComponentParameter(3, "EnableVirtualization", true);
                __builder.AddComponentParameter(4, "Value", SelectedValues);
                // Uses the same handler as the MudSelect branch; a List<TValue> is accepted where
                // the handler expects an IEnumerable<TValue>.
                __builder.AddComponentParameter(5, "ValueChanged", EventCallback.Factory.Create<List<TValue>>(this, HandleSelectedValuesChanged));
                __builder.AddComponentParameter(6, "DataSource", dataSourceOfMultiple);
                __builder.AddAttribute(7, "ChildContent", (RenderFragment)(__builder2 =>
                {
                    __builder2.OpenComponent<MultiSelectFieldSettings>(8);
                    // Maps the control's value to SelectListDto.Id and its shown text to
                    // SelectListDto.Value, so in this branch SelectedValues holds Id values, which
                    // must be of type TValue.
                    __builder2.AddComponentParameter(9, "Value", "Id");
                    __builder2.AddComponentParameter(10, "Text", "Value");
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(11, "\n        ");
                    __builder2.OpenComponent<MultiSelectTemplates<SelectListDto>>(12);
                    __builder2.AddAttribute(13, "ItemTemplate", (RenderFragment<SelectListDto>)((SelectListDto context) => (RenderFragment)(__builder3 =>
                    {
                        __builder3.OpenElement(14, "span");
                        // The inline background colour and the CSS class are added only when the
                        // matching parameter is non-empty; otherwise both attributes are empty
                        // strings.
                        __builder3.AddAttribute(15, "Style", !string.IsNullOrEmpty(BackGroundColor) ? "background-color:" + BackGroundColor : string.Empty);
                        __builder3.AddAttribute(16, "Class", !string.IsNullOrEmpty(CssItem) ? CssItem : string.Empty);
                        __builder3.AddAttribute(17, "b-608eaixaez");
                        __builder3.AddContent(18, context.Value);
                        __builder3.CloseElement();
                    })));
                    __builder2.AddAttribute(19, "NoRecordsTemplate", (RenderFragment)(__builder3 =>
                    {
                        // The control shows this fixed text when its data source yields no items.
                        __builder3.AddMarkupContent(20, "<span class=\"norecord\" b-608eaixaez> No available options</span>");
                    }));
                    __builder2.CloseComponent();
                }));
                // Stores the Syncfusion instance in MultiSelectObj once it has rendered.
                __builder.AddComponentReferenceCapture(21, __value => MultiSelectObj = (SfMultiSelect<List<TValue>, SelectListDto>)__value);
                __builder.CloseComponent();
            }
            else
            {
                __builder.OpenComponent<MudBlazor.MudSelect<TValue>>(22);
                __builder.AddComponentParameter(23, "id", Id);
                // Converter turns each selected TValue into the text shown in the closed select
                // box; the labels in the list come from TextSelector instead.
                __builder.AddComponentParameter(24, "ToStringFunc", Converter);
                __builder.AddComponentParameter(25, "SelectAll", SelectAll);            
                // The caption for "select all" is looked up in the DashboardResource localizer
                // under the key SelectAll.
                __builder.AddComponentParameter(26, "SelectAllText", (string)Loc["SelectAll"]);
                __builder.AddComponentParameter(27, "MultiSelection", true);
                __builder.AddComponentParameter(28, "SelectedValues", SelectedValues);
                __builder.AddComponentParameter(29, "SelectedValuesChanged", EventCallback.Factory.Create<IEnumerable<TValue>>(this, HandleSelectedValuesChanged));
                __builder.AddComponentParameter(30, "AdornmentIcon", AdornmentIcon);
                __builder.AddComponentParameter(31, "AnchorOrigin", MudBlazor.Origin.BottomCenter);
                __builder.AddComponentParameter(32, "Variant", MudBlazor.Variant.Outlined);
                // IsSmall only adds the mud-select-sm class; no other size parameter is set.
                __builder.AddComponentParameter(33, "Class", IsSmall ? "mud-select-sm" : "");
                __builder.AddComponentParameter(34, "FullWidth", true);
                __builder.AddAttribute(35, "ChildContent", (RenderFragment)(__builder2 =>
                {
                    // This branch uses DataSource, IdSelector and TextSelector without null
                    // checks, so all three must be set. Each item becomes one MudSelectItem whose
                    // Value is IdSelector(item) and whose content is TextSelector(item).
                    foreach (var item in DataSource)
                    {
                        __builder2.OpenComponent<MudBlazor.MudSelectItem<TValue>>(36);
                        __builder2.AddComponentParameter(37, "Value", IdSelector(item));
                        __builder2.AddComponentParameter(38, "ChildContent", (RenderFragment)(__builder3 =>
                        {
                            __builder3.AddContent(39, TextSelector(item));
                        }));
                        __builder2.CloseComponent();
                    }
                }));
                __builder.CloseComponent();
            }
        }
    }
}
