/*
 * Renders a toolbar button that opens a dialog for placing the component identified by ComponentId
 * and ControlId on one of the user's dashboards or on a new one. Clicking the button resets the
 * dialog state, gives the Content fragment and a title to the host through SetRenderFragment,
 * opens the dialog with ToggleDialog, and then loads the user's dashboards through
 * DashboardConsumer. The dialog offers two paths: pick an existing dashboard and run
 * AddComponentToDashboard, or type English and Arabic names and run CreateDashboardWithComponent.
 * Both paths send the optional switch configuration as JSON, report progress and results through
 * ShowMessage, and close the dialog on success.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Dashboard.Dto.Controls;
using Dashboard.Dto.Dashboard;
using Dashboard.Dto.DataRequest;
using Dashboard.Dto.Enums;
using Dashboard.Dto.Localization;
using Dashboard.UiComponents.Components.BaseComponents;
using Dashboard.UiComponents.Consumers;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;

namespace Dashboard.UiComponents.Components.Dashboards
{
    public class AddDashboardComponent : ComponentBase, INotificationService
    {
        [Inject] IStringLocalizer<DashboardResource> Loc { get; set; }
        [Inject] DashboardConsumer _dashboardConsumer { get; set; }
        [Parameter] public Guid ComponentId { get; set; }
        [Parameter] public Guid ControlId { get; set; }
        [Parameter] public ControlConfigurationSwitchDto SwitchControl { get; set; }
        [Parameter] public List<string> SwitchComponents { get; set; }
        /// <summary>
        /// Named cascading callback that may be absent; it is awaited only after a new dashboard
        /// has been created successfully.
        /// </summary>
        [CascadingParameter(Name = "DashboardAddedEvent")] public Func<Task>? DashboardAdded { get; set; }
        [CascadingParameter] public Func<string, string, bool, ValueTask<bool>> Confirm { get; set; }
        [CascadingParameter] public Func<UiMessageLevelEnumDto, string, string, Task> ShowMessage { get; set; }
        [CascadingParameter] public Action<bool> ToggleDialog { get; set; }
        [CascadingParameter] public Action<RenderFragment, string> SetRenderFragment { get; set; }
        /// <summary>
        /// Null means the list is not loaded or the last load failed, and Content then shows the
        /// loading placeholder instead of the select.
        /// </summary>
        private List<DdlDto>? userDashboards { get; set; }
        /// <summary>
        /// Holds the Id text of the chosen option; the empty string matches the hidden placeholder
        /// option, so the add button stays disabled until a real dashboard is picked.
        /// </summary>
        private string? selectedDashboard { get; set; }
        private string? newDashboardNameEn { get; set; }
        private string? newDashboardNameAr { get; set; }

        /// <summary>
        /// Only the trigger button is rendered here, using sequence numbers 0 to 5; the dialog body
        /// comes from Content, which continues at 6, and these numbers must stay literal and unique
        /// within each fragment.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "button");
            __builder.AddAttribute(1, "type", "button");
            __builder.AddAttribute(2, "class", "btn btn-outline-dark mw-auto");
            __builder.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, showDialog));
            __builder.AddAttribute(4, "title", (string)Loc["AddToDashboard"]);
            __builder.AddMarkupContent(5, "<i class=\"fas fa-folder-plus\"></i>");
            __builder.CloseElement();
        }

        private async Task showDialog()
        {
            selectedDashboard = string.Empty;
            newDashboardNameEn = string.Empty;
            newDashboardNameAr = string.Empty;
            // The fragment is sent before the fetch so the dialog opens at once; on a first open
            // userDashboards is still null, so the spinner shows until the response arrives.
            SetRenderFragment.Invoke(Content, Loc["AddComponentToDashboard"]);
            ToggleDialog.Invoke(true);
            var response = await _dashboardConsumer.GetUserDashboards();
            if (response.Success)
            {
                userDashboards = response.Data;
                // The fragment is sent again so the host replaces the spinner with the loaded
                // list.
                SetRenderFragment.Invoke(Content, Loc["AddComponentToDashboard"]);
            }
            else
            {
                // Clearing the list returns the dialog to the loading placeholder while the error
                // text is shown.
                userDashboards = null;
                ShowMessage.Invoke(UiMessageLevelEnumDto.Error, response.ErrorMessage, null);
            }
        }
        /// <summary>
        /// Expects selectedDashboard to hold Guid text: the button at 199 is disabled while it is
        /// empty or whitespace, and each option's value is item.Id.ToString(), so Guid.Parse gets
        /// back the same Id the list supplied.
        /// </summary>
        private async Task AddComponentToDashboard()
        {
            ShowMessage!.Invoke(UiMessageLevelEnumDto.ShowInProgress, "", null);
            var req = new AddDashboardComponentDto()
            {
                ComponentId = ComponentId,
                DashboardId = Guid.Parse(selectedDashboard!),
                ControlId = ControlId
            };
            // On this path any non-null SwitchControl is serialized, and SwitchComponents is not
            // consulted.
            if(SwitchControl != null)
            {
                req.SwitchConfiguration = SerializeObject(SwitchControl);
            }
            var response = await _dashboardConsumer.AddComponentToDashboard(req);
            // Both checks must pass; a response that arrives with Success set but Data.IsSuccess
            // false goes to the error branch and shows response.ErrorMessage.
            if (response.Success && response.Data.IsSuccess)
            {
                ShowMessage.Invoke(UiMessageLevelEnumDto.Success, Loc["ComponentAddToDashBoard"], null);
                ToggleDialog.Invoke(false);
            }
            else
            {
                ShowMessage!.Invoke(UiMessageLevelEnumDto.Error, response.ErrorMessage, null);
            }
        }

        /// <summary>
        /// Returns early with a warning only when both names are null or empty; for example En
        /// "Sales" and Ar "" passes this check, while the button at 255 stays disabled for that
        /// input because it requires both names to be non-whitespace.
        /// </summary>
        private async Task CreateDashboardWithComponent()
        {
            if (string.IsNullOrEmpty(newDashboardNameEn) && string.IsNullOrEmpty(newDashboardNameAr))
            {
                ShowMessage.Invoke(UiMessageLevelEnumDto.Warning, Loc["DashboardNameRequired"], null);
                return;
            }
            ShowMessage!.Invoke(UiMessageLevelEnumDto.ShowInProgress, "", null);
            var req = new CreateDashboardWithComponentDto()
            {
                ComponentId = ComponentId,
                DashboardNameEn = newDashboardNameEn,
                DashboardNameAr = newDashboardNameAr,
                ControlId = ControlId
            };

            // Priority order: a SwitchControl with a Type wins, otherwise the SwitchComponents
            // list is serialized, and if neither is set SwitchConfiguration is left unassigned.
            if(SwitchControl?.Type is not null)
            {
                req.SwitchConfiguration = SerializeObject(SwitchControl);
            }
            else if(SwitchComponents is not null)
            {
                req.SwitchConfiguration = SerializeObject(SwitchComponents);
            }
            var response = await _dashboardConsumer.CreateDashboardWithComponent(req);
            if (response.Success && response.Data.IsSuccess)
            {
                ShowMessage.Invoke(UiMessageLevelEnumDto.Success, Loc["DashboardCreatedWithComponent"], null);
                ToggleDialog.Invoke(false);
                // Runs after the dialog is closed, so the parent can react to the new dashboard;
                // the add-to-existing path never calls it.
                if (DashboardAdded is not null)
                {
                    await DashboardAdded();
                }
            }
            else
            {
                // Unlike the add path, failures here show a fixed localized message rather than
                // response.ErrorMessage.
                ShowMessage!.Invoke(UiMessageLevelEnumDto.Error, Loc["ErrorCreatingDashboardWithComponent"], null);
            }
        }

        /// <summary>
        /// Bound to oninput, so this runs on every keystroke and the create button's disabled state
        /// follows the typing; the fragment is resent so the dialog shows the new value.
        /// </summary>
        private void NewDashboardNameChangedEn(ChangeEventArgs e)
        {
            newDashboardNameEn = (string?)e.Value;
            SetRenderFragment.Invoke(Content, Loc["AddComponentToDashboard"]);
        }

        private void NewDashboardNameChangedAr(ChangeEventArgs e)
        {
            newDashboardNameAr = (string?)e.Value;
            SetRenderFragment.Invoke(Content, Loc["AddComponentToDashboard"]);
        }
        /// <summary>
        /// Each render of this delegate reads the fields as they are at that moment, which is why
        /// every state change is followed by passing Content to SetRenderFragment again.
        /// </summary>
        public RenderFragment Content => __builder =>
        {
            __builder.OpenElement(6, "div");
            __builder.AddAttribute(7, "class", "row g-3 dashed-between");

            __builder.OpenElement(8, "div");
            __builder.AddAttribute(9, "class", "col-lg-4 col-12  col-group");
            __builder.OpenElement(10, "div");
            __builder.AddAttribute(11, "class", "dashed-item");
            __builder.OpenElement(12, "label");
            __builder.AddAttribute(13, "for", "addtoDashboard");
            __builder.AddAttribute(14, "class", "form-label");
            __builder.AddContent(15, (string)Loc["AddToExistingDashboard"]);
            __builder.CloseElement();
            __builder.AddMarkupContent(16, "\r\n                 ");
            __builder.OpenElement(17, "div");
            __builder.AddAttribute(18, "class", "row g-3");
            if (userDashboards == null)
            {
                __builder.AddMarkupContent(19, "<div class=\"col-12\"><button class=\"btn w-100\" type=\"button\" disabled><span class=\"spinner-border spinner-border-sm\" role=\"status\" aria-hidden=\"true\"></span>\r\n                                Loading...\r\n                            </button></div>");
            }
            else
            {
                __builder.OpenElement(20, "div");
                __builder.AddAttribute(21, "class", "col-12");
                __builder.OpenElement(22, "select");
                __builder.AddAttribute(23, "class", "form-select");
                __builder.AddAttribute(24, "id", "addtoDashboard");
                // FormatValue keeps the select's value equal to selectedDashboard, so the reset in
                // showDialog reselects the placeholder option.
                __builder.AddAttribute(25, "value", BindConverter.FormatValue(selectedDashboard));
                // Two-way binding: the binder stores the chosen option value, and the fragment is
                // resent so the add button's disabled state reflects the choice.
                __builder.AddAttribute(26, "onchange", EventCallback.Factory.CreateBinder<string?>(this, value =>
                {
                    selectedDashboard = value;
                    SetRenderFragment.Invoke(Content, Loc["AddComponentToDashboard"]);
                }, selectedDashboard));
                // Tells the renderer that the onchange handler updates the value attribute,
                // keeping its diff consistent with the value the browser already holds.
                __builder.SetUpdatesAttributeName("value");
                __builder.OpenElement(27, "option");
                __builder.AddAttribute(28, "value", string.Empty);
                // The hidden option works as a prompt that cannot be picked again once a dashboard
                // is chosen.
                __builder.AddAttribute(29, "hidden");
                __builder.AddContent(30, (string)Loc["ChooseDashboard"]);
                __builder.CloseElement();
                // Each option reuses sequence numbers 31 to 33; the renderer diffs the repeated
                // options by position.
                foreach (var item in userDashboards)
                {
                    __builder.OpenElement(31, "option");
                    __builder.AddAttribute(32, "value", item.Id.ToString());
                    __builder.AddContent(33, item.Name);
                    __builder.CloseElement();
                }
                __builder.CloseElement();
                __builder.CloseElement();
            }
            __builder.OpenElement(34, "div");
            __builder.AddAttribute(35, "class", "col-12 text-center col-group");
            __builder.OpenElement(36, "div");
            __builder.AddAttribute(37, "class", "d-grid");
            __builder.OpenElement(38, "button");
            __builder.AddAttribute(39, "type", "button");
            // Guards the Guid.Parse in AddComponentToDashboard by blocking clicks while nothing is
            // selected.
            __builder.AddAttribute(40, "disabled", string.IsNullOrWhiteSpace(selectedDashboard));
            __builder.AddAttribute(41, "class", "btn  btn-primary ");
            __builder.AddAttribute(42, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, AddComponentToDashboard));
            __builder.AddContent(43, (string)Loc["AddToExistingDashboard"]);
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();

            __builder.AddMarkupContent(44, "\r\n            ");
            __builder.OpenElement(45, "div");
            __builder.AddAttribute(46, "class", "col-lg-8 col-12 col-group");
            __builder.OpenElement(47, "label");
            __builder.AddAttribute(48, "for", "newDashboard");
            __builder.AddAttribute(49, "class", "form-label");
            __builder.AddContent(50, (string)Loc["AddToNewDashboard"]);
            __builder.CloseElement();
            __builder.AddMarkupContent(51, "\r\n                ");
            __builder.OpenElement(52, "div");
            __builder.AddAttribute(53, "class", "row g-3");

            __builder.OpenElement(54, "div");
            __builder.AddAttribute(55, "class", "col-lg-6  col-group");
            __builder.OpenElement(56, "input");
            __builder.AddAttribute(57, "type", "text");
            __builder.AddAttribute(58, "placeholder", (string)Loc["Name En"]);
            __builder.AddAttribute(59, "class", "form-control");
            __builder.AddAttribute(60, "id", "newDashboard");
            __builder.AddAttribute(61, "Value", newDashboardNameEn);
            __builder.AddAttribute(62, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, NewDashboardNameChangedEn));
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(63, "\r\n                    ");

            __builder.OpenElement(64, "div");
            __builder.AddAttribute(65, "class", "col-lg-6  col-group");
            __builder.OpenElement(66, "input");
            __builder.AddAttribute(67, "type", "text");
            __builder.AddAttribute(68, "placeholder", (string)Loc["Name Ar"]);
            __builder.AddAttribute(69, "class", "form-control");
            __builder.AddAttribute(70, "id", "newDashboard");
            __builder.AddAttribute(71, "Value", newDashboardNameAr);
            __builder.AddAttribute(72, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, NewDashboardNameChangedAr));
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(73, "\r\n                    ");

            __builder.OpenElement(74, "div");
            __builder.AddAttribute(75, "class", "col-12 text-center col-group");
            __builder.OpenElement(76, "div");
            __builder.AddAttribute(77, "class", "d-grid");
            __builder.OpenElement(78, "button");
            __builder.AddAttribute(79, "type", "button");
            __builder.AddAttribute(80, "class", "btn  btn-primary ");
            // Both names must contain non-whitespace text before creation can be started from this
            // button.
            __builder.AddAttribute(81, "disabled", string.IsNullOrWhiteSpace(newDashboardNameEn) || string.IsNullOrWhiteSpace(newDashboardNameAr));
            __builder.AddAttribute(82, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, CreateDashboardWithComponent));
            __builder.AddContent(83, (string)Loc["CreateDashboardWithAnalysisComponent"]);
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();

            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
        };
        /// <summary>
        /// Uses Newtonsoft.Json with default settings to produce the JSON text stored in
        /// SwitchConfiguration; both callers check their value for null before calling it.
        /// </summary>
        public string SerializeObject<T>(T toSerialize)
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(toSerialize);
        }
    }
}
