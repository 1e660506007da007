/*
 * Lays out a control's components as grid rows inside a loader, rendering a MainChartComponent for
 * each chart component and an empty sized div for every other component. Each rendered chart
 * captures its reference into the Charts list supplied by the parent. After the first render, that
 * list is reported back through ChartsPropertyChanged so the parent can load data into the charts.
 */
using Dashboard.Dto.Controls;
using Dashboard.Dto.Filters;
using Dashboard.Dto.Enums;
using Dashboard.UiComponents.Components.BaseComponents;
using Dashboard.UiComponents.Components.Charts;
using Dashboard.UiComponents.Components.Loader;
using Dashboard.UiComponents.Consumers;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;

namespace Dashboard.UiComponents.Components.Controls
{
    public class GeneralControlComponent : ComponentBase
    {
        [Parameter]
        public List<ControlComponentBase> Charts { get; set; }

        [Parameter]
        public EventCallback<List<ControlComponentBase>> ChartsPropertyChanged { get; set; }

        [Parameter]
        public string ControlId { get; set; }

        [Inject] private IJSRuntime _js { get; set; }

        [Parameter]
        public bool _isFilterLoading { get; set; } = true;

        [Parameter]
        public ControlWithComponentsDto Control { get; set; }

        [Parameter]
        public List<GetComponentFilterDto> ComponentsFilters { get; set; }

        [Inject]
        private ControlConsumer _controlConsumer { get; set; }

        private bool hasSummery { get; set; }

        private int ComponentCount { get; set; }

        /// <summary>
        /// This write-only property appends each captured chart to the same list instance the
        /// parent passed in, so the parent sees the additions.
        /// </summary>
        private ControlComponentBase MainChartComponentRef
        {
            set
            {

                Charts.Add(value);
            }
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<LoaderBaseComponent>(0);
            builder.AddComponentParameter(1, "IsLoading", _isFilterLoading);
            builder.AddAttribute(2, "ChildContent", (RenderFragment)BuildComponentRows);
            builder.CloseComponent();
        }

        private void BuildComponentRows(RenderTreeBuilder builder)
        {
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "page-body");
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "row");
            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "col-12");

            // The outer loop opens one row and the inner loop fills it until a component whose
            // width contains "last-row-item" is reached. For example, widths [a, b last-row-item,
            // c] give the rows [a, b] and [c].
            var index = 0;
            while (index < ComponentCount)
            {
                builder.OpenElement(9, "div");
                builder.AddAttribute(10, "class", "row");
                while (index < ComponentCount)
                {
                    var component = Control.ComponentList[index];
                    if (component.ComponentTypeID == ComponentTypeEnumDto.Chart)
                    {
                        builder.OpenComponent<MainChartComponent>(11);
                        builder.AddComponentParameter(12, "Control", Control);
                        builder.AddComponentParameter(13, "Component", component);
                        builder.AddComponentReferenceCapture(14, reference => MainChartComponentRef = (MainChartComponent)reference);
                        builder.CloseComponent();
                    }
                    else
                    {
                        builder.OpenElement(15, "div");
                        // ComponentWidth is used as the CSS class, so a non-chart component still
                        // takes up its grid width.
                        builder.AddAttribute(16, "class", component.ComponentWidth);
                        builder.CloseElement();
                    }

                    index++;
                    if (component.ComponentWidth.Contains("last-row-item"))
                    {
                        break;
                    }
                }
                builder.CloseElement();
            }

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        protected override async Task OnParametersSetAsync()
        {
            // This is computed on every parameter set, so a new Control passed to the same
            // instance renders its own component list.
            ComponentCount = Control?.ComponentList?.Count ?? 0;
            hasSummery = Control?.ComponentList?.Any(x => x.ComponentTypeID == ComponentTypeEnumDto.Summery) ?? false;
        }


        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // Component references are set after rendering, so on the first render the
                // captured charts are already in the list when it is reported.
                await ChartsPropertyChanged.InvokeAsync(Charts);
            }
        }
    }
}
