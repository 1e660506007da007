/*
 * Loads a chart's data from the component service, passes it to a chart renderer and switches
 * between chart modes. LoadData stores the filters, fetches data for the current Component.Id,
 * keeps the first data it gets as OriginalChart, and then gives the renderer its own copy.
 * SetCurrentMode either passes the mode to the renderer or changes Component.Id to a switch
 * component and reloads with the last filters. isLoading is true while a load is running, and the
 * component re-renders before and after each step.
 */
using Dashboard.Dto.ApiResponse;
using Dashboard.Dto.Charts;
using Dashboard.Dto.Controls;
using Dashboard.Dto.DataRequest;
using Dashboard.Dto.Enums;
using Dashboard.Dto.Filters;
using Dashboard.Dto.Localization;
using Dashboard.UiComponents.Components.BaseComponents;
using Dashboard.UiComponents.Components.Dashboards;
using Dashboard.UiComponents.Components.Loader;
using Dashboard.UiComponents.Components.Stream.StreamConfiguration;
using Dashboard.UiComponents.Consumers;
using Dashboard.UiComponents.Helpers;
using Humanizer;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using MudBlazor;
using Newtonsoft.Json.Linq;
using Syncfusion.Blazor.DropDowns;
using System.Text.Json;

namespace Dashboard.UiComponents.Components.Charts
{
    public partial class MainChartComponent : ControlComponentBase, INotificationService
    {
        #region Private Parameters
        /// <summary>
        /// Starts at -1 and changes only in the first branch of SetCurrentMode.
        /// </summary>
        private int currentMode = -1;

        [Inject]
        private IStringLocalizer<DashboardResource> Loc { get; set; }


        private bool isLoading { get; set; }



        [Inject]
        private ComponentConsumer _componentConsumer { get; set; }

        [Inject]
        private StreamConsumer _streamConsumer { get; set; }

        [Inject]
        private IJSRuntime _js { get; set; }


        [Parameter]
        public ControlWithComponentsDto Control { get; set; }

        [CascadingParameter]
        public ControlConfigurationDto ControlConfig { get; set; }

        [Parameter]
        public bool IsAnalysis { get; set; }

        [Parameter]
        public bool IsDashboard { get; set; }

        private ComponentDataDtoUI componentDataDto { get; set; }

        [CascadingParameter]
        public Func<string, string, bool, ValueTask<bool>> Confirm { get; set; }

        [CascadingParameter]
        public Func<UiMessageLevelEnumDto, string, string, Task> ShowMessage { get; set; }



        private List<DdlDto> datasourses { get; set; } = new();

        /// <summary>
        /// Set only while null, so it keeps the switch list from the first successful load even
        /// after Component.Id moves to a switch component.
        /// </summary>
        public ComponentDataDtoUI OriginalChart;

        public override async Task LoadData(List<FilterValueDto> FilterList)
        {
            // Saved so that SetCurrentMode can reload with the same filters.
            Filters = FilterList;
            isLoading = true;


            StateHasChanged();

            // If there is no Component, the method returns here and isLoading stays true.
            if (Component == null) return;

            Guid chartId = Component.Id;

            // A null filter list is sent as an empty list.
            var response = await _componentConsumer.GetChartData(FilterList ?? new(), chartId, ControlConfig.Oraclecontrolid.ToString(), "", Control.Id);

            if (response.Success)
            {
                componentDataDto = response.Data;
            }
            else
            {
                componentDataDto = null;
                ShowMessage(UiMessageLevelEnumDto.Error, response.ErrorMessage, null);
            }

            // If the first load fails, this stays null and the next successful load sets it.
            if(OriginalChart == null)
            OriginalChart = componentDataDto;

            StateHasChanged();

            // Waits one second before pushing data; Chart is used only if it is non-null after the
            // wait.
            await Task.Delay(1000);

            if (componentDataDto != null && Chart != null)
            {
                // The JSON round trip builds new objects, so changes the renderer makes do not
                // reach componentDataDto or OriginalChart.
                var serialized = JsonSerializer.Serialize(componentDataDto);
                await Chart.SetChartData(JsonSerializer.Deserialize<ComponentDataDtoUI>(serialized), Filters);
            }
            isLoading = false;
            StateHasChanged();
        }

        private ChartBase Chart;
        List<FilterValueDto> Filters;

        public override async Task SetCurrentMode(int mode)
        {
            // && binds tighter than ||, so this reads (Type is Measures) OR (Component.Switch.Type
            // is set).
            if(Control.Modes.Type.HasValue && Control.Modes.Type == ControlSwitchTypeEnumDto.Measures || Component?.Switch?.Type != null)
            {
                currentMode = mode;
                await Chart.SetCurrentMode(mode);
                
            }
     
            else if(OriginalChart?.ComponentConfiguration.SwitchComponents != null)
            {
                // mode is used as a list index, so a value outside the list throws; Component.Id
                // is replaced in place before the reload.
                Component.Id = OriginalChart.ComponentConfiguration.SwitchComponents[mode].ToGuid();
                await LoadData(Filters);

            }

            else if (Component.SwitchComponents != null)
            {
                Component.Id = Component.SwitchComponents[mode].ToGuid();
                await LoadData(Filters);

            }

        }

        private async Task GetDatasources()
        {
            var response = await _streamConsumer.GetDataSources();

            if (response.Success)
            {
                // An empty result is stored as null, the same as a failure.
                datasourses = response.Data.Any() ? response.Data : null;
            }
            else
            {
                datasourses = null;
                ShowMessage(UiMessageLevelEnumDto.Error, response.ErrorMessage, null);
            }
        }
        #endregion
    }
}
