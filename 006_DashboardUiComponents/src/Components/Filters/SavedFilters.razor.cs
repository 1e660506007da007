/*
 * Lets the user save the current filter under a name, pick a previously saved filter, or delete
 * one, for the control given by ControlId and the IsAdvancedFilter flag. OnInitializedAsync loads
 * the saved list through SavedFilterConsumer; until then a loader is shown, and if loading fails
 * nothing but the loader wrapper renders. Saving opens a dialog through the cascaded
 * SetRenderFragment and ToggleDialog, using Content as the form, with the rules taken from
 * GetFilterJson. Picking an entry hands its rules to the parent through SetFilter. Adding or
 * deleting updates the local list in place and then asks the captured dropdown to refresh, so the
 * dropdown reference must have been captured by a render first.
 */
using System.Linq.Expressions;
using Dashboard.UiComponents.Components.BaseComponents;
using Dashboard.Dto;
using Dashboard.Dto.ApiResponse;
using Dashboard.Dto.Enums;
using Dashboard.Dto.Localization;
using Dashboard.Dto.SavedFilters;
using Dashboard.UiComponents.Components.Loader;
using Dashboard.UiComponents.Consumers;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Syncfusion.Blazor.DropDowns;

namespace Dashboard.UiComponents.Components.Filters
{
    public class SavedFilters : ComponentBase, INotificationService
    {
        [Inject]
        private IStringLocalizer<DashboardResource> Loc { get; set; }
        [Inject]
        private SavedFilterConsumer _savedFilterConsumer { get; set; }

        private bool isLoading = true;
        /// <summary>
        /// The model bound to the save dialog's form; ShowSaveFilterModel replaces it each time the
        /// dialog opens.
        /// </summary>
        private NewSavedFilterDto newsavedFilter { get; set; } = new();

        [Parameter]
        public Guid ControlId { get; set; }

        [Parameter]
        public bool IsAdvancedFilter { get; set; }

        [Parameter]
        public Func<string> GetFilterJson { get; set; }

        [Parameter]
        public EventCallback<string> SetFilter { get; set; }

        [CascadingParameter]
        public Func<string, string, bool, ValueTask<bool>> Confirm { get; set; }

        [CascadingParameter]
        public Func<UiMessageLevelEnumDto, string, string?, Task> ShowMessage { get; set; }
        
        [CascadingParameter]
        public Action<bool> ToggleDialog { get; set; }

        [CascadingParameter]
        public Action<RenderFragment, string> SetRenderFragment { get; set; }

        /// <summary>
        /// Null both before loading and after a failed load; in either state the buttons and
        /// dropdown are not rendered.
        /// </summary>
        private List<SavedFilterDto>? savedTableFilters { get; set; }
        /// <summary>
        /// Set by the dropdown's ValueChange; the delete button exists only while this is non-null.
        /// </summary>
        private SavedFilterDto? selectedFilter { get; set; }
        /// <summary>
        /// Captured during render and used by AddNewSavedFilter and DeleteFilter to make the
        /// dropdown re-read the list after it changes.
        /// </summary>
        private SfDropDownList<SavedFilterDto, SavedFilterDto> sfDropDownList;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<LoaderBaseComponent>(0);
            builder.AddComponentParameter(1, "IsLoading", isLoading);
            builder.AddComponentParameter(2, "LoaderType", LoaderTypeEnum.Small);
            builder.AddComponentParameter(3, "DisplayClass", "inline-block");
            builder.AddAttribute(4, "ChildContent", (RenderFragment)(content =>
            {
                // Leaves the wrapper empty when no list is available, so the save, select and
                // delete controls never appear after a failed load.
                if (savedTableFilters is null)
                    return;

                content.OpenElement(5, "button");
                content.AddAttribute(6, "type", "button");
                content.AddAttribute(7, "class", "btn btn-sm btn-secondary");
                content.AddAttribute(8, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ShowSaveFilterModel));
                content.AddContent(9, (string)Loc["SaveFilter"]);
                content.CloseElement();

                content.OpenComponent<SfDropDownList<SavedFilterDto, SavedFilterDto>>(11);
                content.AddComponentParameter(12, "Width", "250px");
                // The dropdown is given the same list instance that AddNewSavedFilter and
                // DeleteFilter modify, which is why a refresh is enough after those changes.
                content.AddComponentParameter(13, "DataSource", (IEnumerable<SavedFilterDto>)savedTableFilters);
                content.AddComponentParameter(14, "AllowFiltering", true);
                content.AddComponentParameter(15, "Placeholder", (string)Loc["SelectPredefinedFilter"]);
                content.AddAttribute(16, "ChildContent", (RenderFragment)(settings =>
                {
                    settings.OpenComponent<DropDownListFieldSettings>(17);
                    // Tells the dropdown to show each entry's FilterName property as its text.
                    settings.AddComponentParameter(18, "Text", "FilterName");
                    settings.CloseComponent();

                    settings.OpenComponent<DropDownListEvents<SavedFilterDto, SavedFilterDto>>(20);
                    settings.AddComponentParameter(21, "ValueChange", EventCallback.Factory.Create<ChangeEventArgs<SavedFilterDto, SavedFilterDto>>(this, OnSavedFilterChange));
                    settings.CloseComponent();

                    settings.OpenComponent<DropDownListTemplates<SavedFilterDto>>(23);
                    settings.AddAttribute(24, "NoRecordsTemplate", (RenderFragment)(template =>
                    {
                        template.OpenElement(25, "span");
                        template.AddAttribute(26, "class", "norecord");
                        template.AddContent(27, (string)Loc["NoPredefinedFilterAvailable"]);
                        template.CloseElement();
                    }));
                    settings.CloseComponent();
                }));
                // Stores the live dropdown instance so later handlers can call RefreshDataAsync on
                // it.
                content.AddComponentReferenceCapture(28, reference => sfDropDownList = (SfDropDownList<SavedFilterDto, SavedFilterDto>)reference);
                content.CloseComponent();

                if (selectedFilter != null)
                {
                    content.OpenElement(29, "button");
                    content.AddAttribute(30, "type", "button");
                    content.AddAttribute(31, "class", "btn btn-sm btn-danger");
                    content.AddAttribute(32, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, DeleteFilter));
                    content.AddContent(33, (string)Loc["DeleteFilter"]);
                    content.CloseElement();
                }
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Builds the save dialog's form; OnValidSubmit only calls AddNewSavedFilter when the data
        /// annotations on newsavedFilter pass, and failures are shown under the name field.
        /// </summary>
        public RenderFragment Content => builder =>
        {
            builder.OpenComponent<EditForm>(34);
            builder.AddComponentParameter(35, "Model", newsavedFilter);
            builder.AddComponentParameter(36, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, AddNewSavedFilter));
            builder.AddAttribute(37, "ChildContent", (RenderFragment<EditContext>)(context => form =>
            {
                form.OpenComponent<DataAnnotationsValidator>(38);
                form.CloseComponent();

                form.OpenElement(40, "div");
                form.AddAttribute(41, "class", "row g-3");

                form.OpenElement(42, "div");
                form.AddAttribute(43, "class", "col-lg-10 col-md-9 col-sm-12 px-1 mb-md-0 mb-sm-2 col-group");

                form.OpenElement(44, "div");
                form.AddAttribute(45, "class", "input-group w-100");

                form.OpenComponent<InputText>(46);
                form.AddComponentParameter(47, "placeholder", Loc["FilterName"]);
                form.AddComponentParameter(48, "class", "form-control");
                form.AddComponentParameter(49, "Value", newsavedFilter.FilterName);
                form.AddComponentParameter(50, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => { newsavedFilter.FilterName = value; }));
                // ValueExpression lets the form identify the FilterName field, which validation
                // and the ValidationMessage below need.
                form.AddComponentParameter(51, "ValueExpression", (Expression<Func<string>>)(() => newsavedFilter.FilterName));
                form.CloseComponent();

                form.OpenElement(53, "div");
                form.AddAttribute(54, "class", "input-group-text");

                form.OpenComponent<InputCheckbox>(55);
                // This id ties the checkbox to the "Private" label below through its for
                // attribute, so clicking the label toggles the box.
                form.AddComponentParameter(56, "id", "inputGroupSelect02");
                form.AddComponentParameter(57, "class", "form-check-input mt-0");
                form.AddComponentParameter(58, "type", "checkbox");
                form.AddComponentParameter(59, "aria-label", Loc["FilterVisibility"]);
                form.AddComponentParameter(60, "Value", newsavedFilter.IsPrivate);
                form.AddComponentParameter(61, "ValueChanged", EventCallback.Factory.Create<bool>(this, (bool value) => { newsavedFilter.IsPrivate = value; }));
                form.AddComponentParameter(62, "ValueExpression", (Expression<Func<bool>>)(() => newsavedFilter.IsPrivate));
                form.CloseComponent();

                form.OpenElement(64, "label");
                form.AddAttribute(65, "class", "px-1");
                form.AddAttribute(66, "for", "inputGroupSelect02");
                form.AddContent(67, (string)Loc["Private"]);
                form.CloseElement();

                form.CloseElement();
                form.CloseElement();

                form.OpenComponent<ValidationMessage<string>>(69);
                form.AddComponentParameter(70, "For", (Expression<Func<string>>)(() => newsavedFilter.FilterName));
                form.CloseComponent();

                form.CloseElement();

                form.OpenElement(72, "div");
                form.AddAttribute(73, "class", "col-lg-2 col-md-3 col-sm-12 px-1 col-group");
                form.OpenElement(74, "button");
                form.AddAttribute(75, "type", "submit");
                form.AddAttribute(76, "class", "btn btn-primary w-100");
                form.AddContent(77, (string)Loc["Add"]);
                form.CloseElement();
                form.CloseElement();

                form.CloseElement();
            }));
            builder.CloseComponent();
        };

        protected override async Task OnInitializedAsync()
        {
            // Fetches the saved filters for this control and filter kind; on failure the list
            // stays null and the error is shown.
            var response = await _savedFilterConsumer.GetSavedFilter(ControlId, IsAdvancedFilter);
            if (response.Success)
            {
                savedTableFilters = response.Data;
            }
            else
            {
                savedTableFilters = null;
                ShowMessage(UiMessageLevelEnumDto.Error, response.ErrorMessage, null);
            }

            isLoading = false;
        }
        private async Task DeleteFilter()
        {
            if (selectedFilter is null)
                return;

            // Deletion goes ahead only when the user confirms; a refusal leaves everything
            // unchanged.
            if (await Confirm(Loc["Delete"], Loc["DeleteSavedFilterConfirm"], true))
            {
                ShowMessage(UiMessageLevelEnumDto.ShowInProgress, "", null);

                // On a failed delete the error is shown and the local list and selection are left
                // as they were.
                var response = await _savedFilterConsumer.DeleteSavedFilter(new GuidDto() { Guid = selectedFilter.FilterId });
                if (!response.Success)
                {
                    ShowMessage(UiMessageLevelEnumDto.Error, response.ErrorMessage, null);
                    return;
                }

                ShowMessage(UiMessageLevelEnumDto.Success, Loc["SavedFilterDeleted"], null);

                // Removes the entry locally instead of reloading, then refreshes the dropdown and
                // clears the selection so the delete button disappears.
                savedTableFilters.Remove(selectedFilter);

                await sfDropDownList.RefreshDataAsync();

                selectedFilter = null;

                StateHasChanged();
            }
        }
        private async Task ShowSaveFilterModel()
        {
            // A fresh model clears any name or privacy choice left from an earlier dialog.
            newsavedFilter = new NewSavedFilterDto();
            var json = GetFilterJson();
            // A null result means there is no filter to save, so an error is shown and the dialog
            // is not opened.
            if (json is null)
            {
                ShowMessage(UiMessageLevelEnumDto.Error, Loc["PleaseBuildFilterBeforeSaving"], null);
                return;
            }

            newsavedFilter.FilterRules = json;
            // Hands the form to the host dialog with a localized title, then opens it.
            SetRenderFragment(Content, Loc["NewSavedFilter"]);
            ToggleDialog(true);
        }

        private void OnFilterVisibilityChange(ChangeEventArgs args)
        {
            newsavedFilter.IsPrivate = bool.Parse(args.Value.ToString());
        }

        private void OnSavedFilterChange(ChangeEventArgs<SavedFilterDto?, SavedFilterDto?> args)
        {
            // A null value means the selection was cleared; the filter is then not changed and the
            // delete button hides on the next render.
            selectedFilter = args.Value;
            if (selectedFilter is null)
                return;
            // Passes the stored rules to the parent, which applies them as the current filter.
            SetFilter.InvokeAsync(selectedFilter.FilterRules);
        }
        private async Task AddNewSavedFilter()
        {
            ShowMessage(UiMessageLevelEnumDto.ShowInProgress, "", null);
            // Stamps the new filter with this control and filter kind, the same keys used to load
            // the list in OnInitializedAsync.
            newsavedFilter.ControlId = ControlId;
            newsavedFilter.IsAdvancedFilter = IsAdvancedFilter;
            var response = await _savedFilterConsumer.NewSavedFilter(newsavedFilter);
            // On failure the dialog stays open so the user can retry or change the name.
            if (!response.Success)
            {
                ShowMessage(UiMessageLevelEnumDto.Error, response.ErrorMessage, null);
                return;
            }
            ToggleDialog(false);
            ShowMessage(UiMessageLevelEnumDto.Success, Loc["FilterSaved"], null);
            // Adds the server's returned entry to the local list and refreshes the dropdown, so
            // the new filter is selectable without a reload.
            savedTableFilters.Add(response.Data);
            await sfDropDownList.RefreshDataAsync();
        }
    }
}
