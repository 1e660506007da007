/*
 * Loads one dashboard control by its id from the control consumer and renders it inside nested
 * cascading values (configuration, modes, this component, the id, drill-down values and the
 * localized name), showing only a loader until the control is available. A filter component on top
 * reports filter values, the end of filter loading and mode changes back through callbacks. The
 * body is either a user dashboard configuration editor or the general chart grid, and both hand
 * back the chart instances they created. Those instances are kept in Charts, so every filter
 * change or mode change fans out to all charts in parallel. Descendants push drill-down selections
 * through UpdateFilterProperty, which edits the current filter values and reloads every chart.
 */
using Dashboard.UiComponents.Components.BaseComponents;
using Dashboard.UiComponents.Components.Filters;
using Dashboard.UiComponents.Components.Loader;
using Dashboard.Dto.Controls;
using Dashboard.Dto.Enums;
using Dashboard.Dto.Filters;
using Dashboard.UiComponents.Consumers;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;

namespace Dashboard.UiComponents.Components.Controls
{
    /// <summary>
    /// Descendants receive this instance as a cascading value, which is how they reach
    /// UpdateFilterProperty.
    /// </summary>
    public class ControlComponent : ComponentBase, INotificationService
    {
        [Parameter]
        public string ControlId { get; set; }

        [Inject] private IJSRuntime _js { get; set; }

        [Parameter] public bool IsActive { get; set; }

        [CascadingParameter]
        public Func<string, string, bool, ValueTask<bool>> Confirm { get; set; }

        [CascadingParameter]
        public Func<UiMessageLevelEnumDto, string, string, Task> ShowMessage { get; set; }
        /// <summary>
        /// Updated only after every chart has switched to the new mode.
        /// </summary>
        private int CurrentMode { get; set; }


        [Parameter]
        public List<DrillDownControlItemFilterValue> DrillDownValues { get; set; } = new List<DrillDownControlItemFilterValue>();

        /// <summary>
        /// Starts true and is cleared after a load attempt, by FilterLoaded, or by SetFilter once
        /// charts exist.
        /// </summary>
        private bool _isFilterLoading = true;

        private ControlWithComponentsDto Control { get; set; }

        private List<GetComponentFilterDto> ComponentsFilters { get; set; }

        [Inject]
        private ControlConsumer _controlConsumer { get; set; }

        private bool HasTable { get; set; }

        public bool ShowDialog { get; set; }
        /// <summary>
        /// Filled by the child body through ChartsPropertyChanged, and replaced with an empty list
        /// on reload and on toggling the configuration view so the newly rendered body can
        /// repopulate it.
        /// </summary>
        private List<ControlComponentBase> Charts = new List<ControlComponentBase>();
        /// <summary>
        /// Holds the most recent filter values; UpdateChartsProperty treats a null value as an
        /// empty list.
        /// </summary>
        private List<FilterValueDto> Filters { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Control is null during a load, after a failed load and when ControlId is empty, so
            // in all of these cases only the loader renders.
            if (Control == null)
            {
                builder.OpenComponent<LoaderComponent>(0);
                builder.CloseComponent();
                return;
            }

            // Sequence numbers are constant literals so the renderer can match frames across
            // renders.
            builder.OpenComponent<CascadingValue<ControlConfigurationDto>>(1);
            builder.AddComponentParameter(2, "Value", Control.Configuration);
            builder.AddComponentParameter(3, "ChildContent", (RenderFragment)(modesBuilder =>
            {
                modesBuilder.OpenComponent<CascadingValue<ControlConfigurationSwitchDto>>(4);
                modesBuilder.AddComponentParameter(5, "Value", Control.Modes);
                modesBuilder.AddComponentParameter(6, "ChildContent", (RenderFragment)(selfBuilder =>
                {
                    selfBuilder.OpenComponent<CascadingValue<ControlComponent>>(7);
                    // Cascades this component itself so descendants can call its public members.
                    selfBuilder.AddComponentParameter(8, "Value", this);
                    selfBuilder.AddComponentParameter(9, "ChildContent", (RenderFragment)(idBuilder =>
                    {
                        idBuilder.OpenComponent<CascadingValue<string>>(10);
                        idBuilder.AddComponentParameter(11, "Value", ControlId);
                        idBuilder.AddComponentParameter(12, "ChildContent", (RenderFragment)BuildControlBody);
                        idBuilder.CloseComponent();
                    }));
                    selfBuilder.CloseComponent();
                }));
                modesBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }

        private void BuildControlBody(RenderTreeBuilder builder)
        {
            builder.OpenComponent<CascadingValue<List<DrillDownControlItemFilterValue>>>(13);
            builder.AddComponentParameter(14, "Value", DrillDownValues);
            builder.AddComponentParameter(15, "ChildContent", (RenderFragment)(nameBuilder =>
            {
                nameBuilder.OpenComponent<CascadingValue<string>>(16);
                nameBuilder.AddComponentParameter(17, "Value", Control.LocalizedName);
                // IsFixed means the name is not tracked for changes, so descendants are not
                // re-rendered when it changes.
                nameBuilder.AddComponentParameter(18, "IsFixed", true);
                nameBuilder.AddComponentParameter(19, "ChildContent", (RenderFragment)BuildFilter);
                nameBuilder.CloseComponent();
            }));
            builder.CloseComponent();

            // The editor replaces the grid only for Dashboard-type controls and only while the
            // toggle flag is set.
            if (Control.ControlTypeId == ControlTypeEnumDto.Dashboard && ShowDashboardConfigurationFlage)
            {
                builder.OpenComponent<UserDashboardConfiguration>(30);
                builder.AddComponentParameter(31, "Charts", Charts);
                builder.AddComponentParameter(32, "ChartsPropertyChanged", EventCallback.Factory.Create<List<ControlComponentBase>>(this, UpdateChartsProperty));
                builder.AddComponentParameter(33, "ControlId", ControlId);
                builder.AddComponentParameter(34, "Control", Control);
                builder.AddComponentParameter(35, "ComponentsFilters", ComponentsFilters);
                builder.AddComponentParameter(36, "_isFilterLoading", _isFilterLoading);
                // Submitting the editor closes it and reloads the control from the server.
                builder.AddComponentParameter(37, "SubmitCallback", EventCallback.Factory.Create(this, UserDashboardUpdated));
                builder.CloseComponent();
            }
            else
            {
                builder.OpenComponent<GeneralControlComponent>(38);
                builder.AddComponentParameter(39, "Charts", Charts);
                builder.AddComponentParameter(40, "ChartsPropertyChanged", EventCallback.Factory.Create<List<ControlComponentBase>>(this, UpdateChartsProperty));
                builder.AddComponentParameter(41, "ControlId", ControlId);
                builder.AddComponentParameter(42, "Control", Control);
                builder.AddComponentParameter(43, "ComponentsFilters", ComponentsFilters);
                builder.AddComponentParameter(44, "_isFilterLoading", _isFilterLoading);
                builder.CloseComponent();
            }
        }

        private void BuildFilter(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MainFilterComponent>(20);
            builder.AddComponentParameter(21, "ComponentsFilters", ComponentsFilters);
            builder.AddComponentParameter(22, "ControlId", ControlId);
            // Filter values flow to SetFilter, and the end of filter loading clears the loading
            // flag through FilterLoaded.
            builder.AddComponentParameter(23, "LoadComponents", EventCallback.Factory.Create<List<FilterValueDto>>(this, SetFilter));
            builder.AddComponentParameter(24, "FilterLoaded", EventCallback.Factory.Create(this, FilterLoaded));
            builder.AddComponentParameter(25, "Modes", Control.Modes);
            builder.AddComponentParameter(26, "CurrentMode", EventCallback.Factory.Create<int>(this, ChangeCurrentMode));
            builder.AddComponentParameter(27, "HasTable", HasTable);
            builder.AddComponentParameter(28, "IsUserDashboard", Control.ControlTypeId == ControlTypeEnumDto.Dashboard);
            // A plain Action is passed rather than an EventCallback, so ShowDashboardConfiguration
            // triggers its own re-render with StateHasChanged.
            builder.AddComponentParameter(29, "ShowDashboardConfiguration", new Action(ShowDashboardConfiguration));
            builder.CloseComponent();
        }

        /// <summary>
        /// Only another ControlId or another DrillDownValues list reloads the control from the
        /// server; other parent re-renders keep the loaded control, its filters and its charts.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {
            // The tuple comparison uses string equality for the id and reference equality for the
            // list. For example, the same id with the same list instance skips the reload, while a
            // new list with identical contents triggers it.
            if (loadedFor != (ControlId, DrillDownValues))
            {
                // Recorded before the await, so a parameter set that arrives during the load with
                // the same values does not start a second load.
                loadedFor = (ControlId, DrillDownValues);
                await ReInitializeControl();
            }
            await base.OnParametersSetAsync();
        }
        private (string, List<DrillDownControlItemFilterValue>) loadedFor;

        private async Task LoadControlData()
        {

            // With an empty id nothing is requested, Control stays null and the loader remains.
            if (!string.IsNullOrEmpty(ControlId))
            {
                // Guid.Parse throws a FormatException for an id that is not a GUID.
                var response = await _controlConsumer.GetControlComponentsFilters(Guid.Parse(ControlId));

                if (response.Success)
                {
                    Control = response.Data.ControlComponents;
                    ComponentsFilters = response.Data.ComponentFilters;
                    // Null-conditional access makes a missing control or component list yield
                    // false.
                    HasTable = Control?.ComponentList?.Any(x => x.ComponentTypeID == ComponentTypeEnumDto.Table) ?? false;

                }
                else
                {
                    Control = null;
                    // The error goes through the cascading ShowMessage with a null third argument.
                    await ShowMessage(UiMessageLevelEnumDto.Error, response.ErrorMessage, null);
                }
            }
        }
        private async Task ReInitializeControl()
        {
            // Clearing Control first makes the next render show the loader instead of stale
            // content.
            Control = null;
            Charts = new List<ControlComponentBase>();
            ComponentsFilters = new List<GetComponentFilterDto>();
            Filters = new List<FilterValueDto>();
            _isFilterLoading = true;
            await LoadControlData();
            // Cleared after the load whether or not it succeeded.
            _isFilterLoading = false;
            // Needed because this also runs from event callbacks, outside the normal parameter
            // lifecycle render.
            StateHasChanged();
        }

        private async Task SetFilterAndRefreshPage(List<FilterValueDto> filter)
        {
            Filters = filter;

            // All loads are started before any is awaited, so the charts fetch concurrently, and
            // Task.WhenAll finishes only after every one has completed.
            List<Task> tasks = new List<Task>();

            foreach (var item in Charts)
            {
                var task = item.LoadData(filter);
                tasks.Add(task);
            }

            await Task.WhenAll(tasks);
        }
        private async Task SetFilter(List<FilterValueDto> filter)
        {
            Filters = filter;
            // With no charts yet the values are only stored; UpdateChartsProperty replays them
            // once charts are reported.
            if (Charts.Count > 0)
            {
                _isFilterLoading = false;

                List<Task> tasks = new List<Task>();
                foreach (var item in Charts)
                {
                    var task = item.LoadData(filter);
                    tasks.Add(task);
                }

                await Task.WhenAll(tasks);
            }


        }
        private void FilterLoaded()
        {
            _isFilterLoading = false;
        }
        private async Task ChangeCurrentMode(int selectedMode)
        {
            List<Task> tasks = new List<Task>();
            foreach (var item in Charts)
            {
                var task = item.SetCurrentMode(selectedMode);
                tasks.Add(task);
            }
            await Task.WhenAll(tasks);
            CurrentMode = selectedMode;
            StateHasChanged();
        }
        public async Task UpdateFilterProperty(DrillDownControlItemFilterValue? filter = null, bool Add = true)
        {
            if (filter != null)
            {
                var item = Filters.FirstOrDefault(x => x.Id == filter.id);
                if (item != null)
                {
                    // Add appends the value as both key and text, while Add false clears the
                    // filter's whole selection rather than only that value.
                    if (Add)
                    {
                        item.SelectKeyValue.Add(new KeyValuePair<string, string>(filter.value, filter.value));
                    }
                    else
                    {
                        item.SelectKeyValue = new List<KeyValuePair<string, string>>();
                    }
                }
                else
                {
                    // A filter that has no value entry yet is created from its component filter
                    // definition; an id found in neither list changes nothing, but the charts are
                    // still reloaded.
                    var ComponentFilter = ComponentsFilters.FirstOrDefault(x => x.Id == filter.id);
                    if (ComponentFilter != null)
                    {
                        Filters.Add(new FilterValueDto
                        {
                            Id = ComponentFilter.Id,
                            Type = ComponentFilter.Type,
                            Values = [],
                            SelectKeyValue = new List<KeyValuePair<string, string>>() { new KeyValuePair<string, string>(filter.value, filter.value) }
                        });
                    }
                }
            }
            else
            {
                // A null filter clears the selections of all filters.
                foreach (var item in Filters)
                {
                    item.SelectKeyValue = new List<KeyValuePair<string, string>>();
                }
            }
            await SetFilterAndRefreshPage(Filters);
            StateHasChanged();
        }

        private async Task UpdateChartsProperty(List<ControlComponentBase> charts)
        {
            Charts = charts;
            // Replays the current filters so newly reported charts load data immediately.
            await SetFilter(Filters ?? new List<FilterValueDto>());
            StateHasChanged();
        }
        private bool ShowDashboardConfigurationFlage = false;
        private void ShowDashboardConfiguration()
        {
            // Charts is emptied because the body rendered next captures its own chart instances.
            ShowDashboardConfigurationFlage = !ShowDashboardConfigurationFlage;
            Charts = new List<ControlComponentBase>();
            StateHasChanged();
        }
        private async Task UserDashboardUpdated()
        {
            // The editor is closed before the reload so the reloaded control renders in the
            // general view.
            ShowDashboardConfigurationFlage = false;
            await ReInitializeControl();
        }

    }
}
