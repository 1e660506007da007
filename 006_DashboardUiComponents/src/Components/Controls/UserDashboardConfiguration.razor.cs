/*
 * Lets a user rename a dashboard control and arrange its components. It renders English and Arabic
 * name fields, one drag-and-drop zone of component cards, and a settings dialog for each card's
 * width and margins. OnInitializedAsync turns Control.ComponentList into DropItem entries whose
 * width and margins are parsed out of each component's CSS class string and whose Order is the
 * list position. Dragging, deleting and dialog saves all edit the shared dropItems list, after
 * which orders are renumbered and the drop container is refreshed. Submitting sends the current
 * configurations, plus removed ones marked with Order -1, through
 * DashboardConsumer.UpdateDashboard.
 */
using Dashboard.Dto.ApiResponse;
using Dashboard.Dto.Dashboard;
using Dashboard.Dto.DataRequest;
using Dashboard.Dto.Enums;
using Dashboard.Dto.Filters;
using Dashboard.UiComponents.Components.BaseComponents;
using Dashboard.UiComponents.Components.Charts;
using Dashboard.UiComponents.Components.Filters;
using Dashboard.UiComponents.Components.Loader;
using Dashboard.UiComponents.Consumers;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using MudBlazor;
using System.Text;
using System.Text.RegularExpressions;
using Dashboard.Dto.Controls;

namespace Dashboard.UiComponents.Components.Controls;

public class UserDashboardConfiguration : ComponentBase, INotificationService
{
    [Inject]
    private IStringLocalizer<Dto.Localization.DashboardResource> Loc { get; set; }

    [Inject]
    private IJSRuntime _js { get; set; }

    [Inject]
    private DashboardConsumer _dashboardConsumer { get; set; }

    /// <summary>
    /// Passed straight to the loader that wraps the whole page as IsLoading. It starts true, so the
    /// form stays behind the loader until the parent sets it to false.
    /// </summary>
    [Parameter] 
    public bool _isFilterLoading { get; set; } = true;
    private bool hasSummery = false;
    private DropItem DrawerItem = new DropItem();
    /// <summary>
    /// Holds 0 through 12 (Enumerable.Range(0, 13)). Both margin selects offer every value, and the
    /// width select offers only 2 through 12.
    /// </summary>
    private List<int> cssNumberRange = Enumerable.Range(0, 13).ToList();

    /// <summary>
    /// Payload for UpdateDashboard. The name fields are bound to it directly, and
    /// ComponentConfiguration is filled from dropItems only at submit time.
    /// </summary>
    private UpdateDashboardDto Model = new UpdateDashboardDto();
    /// <summary>
    /// Configurations of removed cards, each with Order set to -1. They are appended after the live
    /// ones when saving.
    /// </summary>
    private List<DashboardComponentConfigurationDto> deletedComponents = new();

    /// <summary>
    /// Each pattern pairs a regex with the group that holds the number. For "col-md-6", group 1 is
    /// "-md" and group 2 is "6", so width is read from group 2. Because group 1 is optional, a
    /// plain "col-4" still yields 4.
    /// </summary>
    private (string Pattern, int GroupIndex) widthPattern = ("col(-\\w+)?-(\\d+)", 2);
    /// <summary>
    /// Margin patterns have a single capture group, so the index is 1; "margin-before-3" yields 3.
    /// </summary>
    private (string Pattern, int GroupIndex) marginBeforePattern = ("margin-before-(\\d+)", 1);
    private (string Pattern, int GroupIndex) marginAfterPattern = ("margin-after-(\\d+)", 1);

    /// <summary>
    /// Set by the reference capture in the drop container markup. ReorderControlTemplateItems and
    /// SaveComponentSettings call Refresh on it, so they depend on a render having happened first.
    /// </summary>
    MudDropContainer<DropItem> MudDropContainerRef;
    /// <summary>
    /// Built once in OnInitializedAsync. Its order is the on-screen order and drives each
    /// configuration's Order.
    /// </summary>
    List<DropItem> dropItems;
    /// <summary>
    /// Renders the loader, then an edit form holding the two name inputs and the submit button,
    /// followed by the drop container whose items are the dropItems cards.
    /// </summary>
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "div");
        __builder.AddAttribute(1, "class", "page-body");
        __builder.OpenComponent<LoaderBaseComponent>(2);
        __builder.AddComponentParameter(3, "IsLoading", _isFilterLoading);
        __builder.AddAttribute(4, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
            __builder2.OpenComponent<EditForm>(5);
            __builder2.AddComponentParameter(6, "Model", Model);
            // A valid submit of the name form runs SaveDashboardConfiguration. The
            // DataAnnotationsValidator inside the form checks Model's annotations first.
            __builder2.AddComponentParameter(7, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, SaveDashboardConfiguration));
            __builder2.AddAttribute(8, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment<EditContext>)((formContext) => (__builder3) => {
                __builder3.OpenComponent<DataAnnotationsValidator>(9);
                __builder3.CloseComponent();
                __builder3.AddMarkupContent(10, "\n            ");
                __builder3.OpenElement(11, "div");
                __builder3.AddAttribute(12, "class", "card mb-3");
                __builder3.OpenElement(13, "div");
                __builder3.AddAttribute(14, "class", "card-body");
                __builder3.OpenElement(15, "div");
                __builder3.AddAttribute(16, "class", "row g-2");
                __builder3.OpenElement(17, "div");
                __builder3.AddAttribute(18, "class", "col-md-5");
                __builder3.OpenElement(19, "label");
                __builder3.AddAttribute(20, "class", "form-label");
                __builder3.AddContent(21, Loc["Name En"]);
                __builder3.CloseElement();
                __builder3.AddMarkupContent(22, "\n                    ");
                __builder3.OpenComponent<InputText>(23);
                __builder3.AddComponentParameter(24, "class", "form-control");
                __builder3.AddComponentParameter(25, "Value", Model.NameEn);
                __builder3.AddComponentParameter(26, "ValueChanged", EventCallback.Factory.Create<string>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Model.NameEn = __value, Model.NameEn)));
                __builder3.AddComponentParameter(27, "ValueExpression", (System.Linq.Expressions.Expression<Func<string>>)(() => Model.NameEn));
                __builder3.CloseComponent();
                __builder3.AddMarkupContent(28, "\n                    ");
                __Blazor.Dashboard.UiComponents.Components.Controls.UserDashboardConfiguration.TypeInference.CreateValidationMessage_0(__builder3, 29, 30, (System.Linq.Expressions.Expression<Func<string>>)(() => Model.NameEn));
                __builder3.CloseElement();
                __builder3.AddMarkupContent(31, "\n                ");
                __builder3.OpenElement(32, "div");
                __builder3.AddAttribute(33, "class", "col-md-5");
                __builder3.OpenElement(34, "label");
                __builder3.AddAttribute(35, "class", "form-label");
                __builder3.AddContent(36, Loc["Name Ar"]);
                __builder3.CloseElement();
                __builder3.AddMarkupContent(37, "\n                    ");
                __builder3.OpenComponent<InputText>(38);
                __builder3.AddComponentParameter(39, "class", "form-control");
                __builder3.AddComponentParameter(40, "Value", Model.NameAr);
                __builder3.AddComponentParameter(41, "ValueChanged", EventCallback.Factory.Create<string>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Model.NameAr = __value, Model.NameAr)));
                __builder3.AddComponentParameter(42, "ValueExpression", (System.Linq.Expressions.Expression<Func<string>>)(() => Model.NameAr));
                __builder3.CloseComponent();
                __builder3.AddMarkupContent(43, "\n                    ");
                __Blazor.Dashboard.UiComponents.Components.Controls.UserDashboardConfiguration.TypeInference.CreateValidationMessage_1(__builder3, 44, 45, (System.Linq.Expressions.Expression<Func<string>>)(() => Model.NameAr));
                __builder3.CloseElement();
                __builder3.AddMarkupContent(46, "\n                ");
                __builder3.OpenElement(47, "div");
                __builder3.AddAttribute(48, "class", "col-md-2");
                __builder3.AddMarkupContent(49, "<label class=\"form-label\">&ensp;</label>\n                    ");
                __builder3.OpenElement(50, "div");
                __builder3.AddAttribute(51, "class", "d-grid");
                __builder3.OpenElement(52, "button");
                __builder3.AddAttribute(53, "type", "submit");
                __builder3.AddAttribute(54, "class", "btn btn-primary");
                __builder3.OpenElement(55, "span");
                __builder3.AddAttribute(56, "class", "icon");
                __builder3.OpenComponent<SVGCrud>(57);
                __builder3.AddComponentParameter(58, "SVGType", SVGCrud.SVGTypeEnum.Save);
                __builder3.CloseComponent();
                __builder3.CloseElement();
                __builder3.AddMarkupContent(59, "\n                            ");
                __builder3.AddContent(60, Loc["Submit"]);
                __builder3.CloseElement();
                __builder3.CloseElement();
                __builder3.CloseElement();
                __builder3.CloseElement();
                __builder3.CloseElement();
                __builder3.CloseElement();
                __builder3.AddMarkupContent(61, "\n                ");
                __builder3.OpenElement(62, "div");
                __builder3.AddAttribute(63, "class", "p-0");
                __builder3.OpenComponent<MudDropContainer<DropItem>>(64);
                // The container receives the same list that ItemUpdated and DeleteTemplateItem
                // mutate. Refresh is called after those changes so the container re-reads the
                // items.
                __builder3.AddComponentParameter(65, "Items", (IEnumerable<DropItem>)dropItems);
                // An item appears in a zone only when its Identifier equals that zone's
                // identifier. Every DropItem is created with "Drop Zone 1", which matches the
                // single zone below.
                __builder3.AddComponentParameter(66, "ItemsSelector", (Func<DropItem, string, bool>)((item, dropzone) => item.Identifier == dropzone));
                // After a drop, MudBlazor reports the item and its new index, which ItemUpdated
                // uses to move the item inside dropItems.
                __builder3.AddComponentParameter(67, "ItemDropped", EventCallback.Factory.Create<MudItemDropInfo<DropItem>>(this, ItemUpdated));
                __builder3.AddAttribute(68, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                    __builder4.OpenElement(69, "div");
                    __builder4.AddAttribute(70, "id", "drop-zone-container");
                    __builder4.AddAttribute(71, "class", "form mt-3");
                    __builder4.OpenComponent<MudDropZone<DropItem>>(72);
                    __builder4.AddComponentParameter(73, "Identifier", "Drop Zone 1");
                    // AllowReorder lets cards be dragged to a new position within this one zone.
                    __builder4.AddComponentParameter(74, "AllowReorder", true);
                    __builder4.AddComponentParameter(75, "Class", "d-flex flex-wrap flex-grow-1 rounded");
                    __builder4.CloseComponent();
                    __builder4.CloseElement();
                }));
                __builder3.AddAttribute(76, "ItemRenderer", (Microsoft.AspNetCore.Components.RenderFragment<DropItem>)((context) => (__builder4) => {
                    __builder4.OpenElement(77, "div");
                    // The outer class comes from the card's current configuration, so width or
                    // margin changes appear as soon as the container re-renders.
                    __builder4.AddAttribute(78, "class", GetCssClassWithCulture(context.ComponentConfiguration.Width, context.ComponentConfiguration.MarginBefore, context.ComponentConfiguration.MarginAfter));
                    __builder4.OpenElement(79, "div");
                    __builder4.AddAttribute(80, "Class", "rounded border-gray p-2 bg-white");
                    __builder4.OpenElement(81, "div");
                    __builder4.AddAttribute(82, "class", "d-flex justify-content-between mb-1");
                    __builder4.OpenElement(83, "label");
                    __builder4.OpenElement(84, "span");
                    __builder4.AddAttribute(85, "class", "badge text-bg-primary");
                    // Shows the zero-based Order, which ReorderControlTemplateItems keeps equal to
                    // the list position.
                    __builder4.AddContent(86, context.ComponentConfiguration.Order);
                    __builder4.CloseElement();
                    __builder4.CloseElement();
                    __builder4.AddMarkupContent(87, "\n                                        ");
                    __builder4.OpenElement(88, "div");
                    __builder4.OpenElement(89, "button");
                    __builder4.AddAttribute(90, "type", "button");
                    __builder4.AddAttribute(91, "class", "btn btn-sm btn-primary");
                    // The lambda captures this card's DropItem, so the settings dialog edits a
                    // clone of that exact item.
                    __builder4.AddAttribute(92, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OpenDrawer(context)));
                    __builder4.AddMarkupContent(93, "<i class=\"fas fa-cog\"></i>");
                    __builder4.CloseElement();
                    __builder4.AddMarkupContent(94, "\n                                            ");
                    __builder4.OpenElement(95, "button");
                    __builder4.AddAttribute(96, "type", "button");
                    __builder4.AddAttribute(97, "class", "btn btn-sm btn-danger");
                    __builder4.AddAttribute(98, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => DeleteTemplateItem(context)));
                    __builder4.AddMarkupContent(99, "<i class=\"fas fa-times\"></i>");
                    __builder4.CloseElement();
                    __builder4.CloseElement();
                    __builder4.CloseElement();
                    // Only chart components get a live chart. Any other type renders an empty div
                    // carrying the component's own ComponentWidth classes.
                    if (context.Component.ComponentTypeID == ComponentTypeEnumDto.Chart)
                    {
                        __builder4.OpenComponent<MainChartComponent>(100);
                        __builder4.AddComponentParameter(101, "IsDashboard", true);
                        __builder4.AddComponentParameter(102, "Control", Control);
                        __builder4.AddComponentParameter(103, "Component", context.Component);
                        // Each rendered chart instance is passed to the MainChartComponentRef
                        // setter, which swaps it into Charts.
                        __builder4.AddComponentReferenceCapture(104, (__value) => { MainChartComponentRef = (MainChartComponent)__value; });
                        __builder4.CloseComponent();
                    }
                    else
                    {
                        __builder4.OpenElement(105, "div");
                        __builder4.AddAttribute(106, "class", context.Component.ComponentWidth);
                        __builder4.CloseElement();
                    }
                    __builder4.CloseElement();
                    __builder4.CloseElement();
                }));
                // Stores the container so later code can call Refresh on it.
                __builder3.AddComponentReferenceCapture(77, (__value) => { MudDropContainerRef = (MudBlazor.MudDropContainer<UserDashboardConfiguration.DropItem>)__value; });
                __builder3.CloseComponent();
                __builder3.CloseElement();

            }));
            __builder2.CloseComponent();
        }));
        __builder.CloseComponent();
        __builder.CloseElement();
    }
    /// <summary>
    /// Filled by chart instances captured during rendering and trimmed when a card is deleted. The
    /// caller must pass a non-null list.
    /// </summary>
    [Parameter]
    public List<ControlComponentBase> Charts { get; set; }
    [Parameter]
    public EventCallback<List<ControlComponentBase>> ChartsPropertyChanged { get; set; }

    [Parameter] public string ControlId { get; set; }

    /// <summary>
    /// Source of the name fields and the component list read in OnInitializedAsync. It is also
    /// passed to every chart card.
    /// </summary>
    [Parameter] public ControlWithComponentsDto Control { get; set; }

    [Parameter] public List<GetComponentFilterDto> ComponentsFilters { get; set; }


    /// <summary>
    /// Awaited only after UpdateDashboard reports success.
    /// </summary>
    [Parameter] public EventCallback SubmitCallback { get; set; }

    [CascadingParameter]
    public Func<string, string, bool, ValueTask<bool>> Confirm { get; set; }

    [CascadingParameter]
    public Func<UiMessageLevelEnumDto, string, string, Task> ShowMessage { get; set; }

    /// <summary>
    /// Opens (true) or closes (false) the dialog that shows Content. OpenDrawer opens it and
    /// SaveComponentSettings closes it.
    /// </summary>
    [CascadingParameter]
    public Action<bool> ToggleDialog { get; set; }

    /// <summary>
    /// Receives the dialog body and its title; OpenDrawer passes Content and a localized title.
    /// </summary>
    [CascadingParameter]
    public Action<RenderFragment , string> SetRenderFragment { get; set; }

    /// <summary>
    /// Each read builds a fresh fragment that reads DrawerItem when it renders, so it shows the
    /// clone made by the latest OpenDrawer. The form holds three selects bound to that clone's
    /// MarginBefore, Width and MarginAfter, and a valid submit runs SaveComponentSettings.
    /// </summary>
    public RenderFragment Content
    {
        get
        {
            RenderFragment x = f => {
                f.OpenComponent<EditForm>(0);
                f.AddComponentParameter(1,"Model",DrawerItem.ComponentConfiguration);
                f.AddComponentParameter(2,"OnValidSubmit",EventCallback.Factory.Create<EditContext>(this, 
                    SaveComponentSettings));
                f.AddAttribute(3, "ChildContent",
                    (RenderFragment<EditContext>)((context) => f => {
                        f.OpenComponent<DataAnnotationsValidator>(4);
                        f.CloseComponent();
                        f.AddMarkupContent(5, "\n            ");
                        f.OpenElement(6, "div");
                        f.AddAttribute(7, "class", "mb-2");
                        f.OpenElement(8, "label");
                        f.AddAttribute(9, "class", "form-label");
                        f.AddContent(10,(object) Loc["Margin Before"]);
                        f.CloseElement();
                        f.AddMarkupContent(12, "\n                ");
                        // Margin-before choices are every value in cssNumberRange, 0 through 12.
                        __Blazor.Dashboard.UiComponents.Components.Controls.UserDashboardConfiguration.TypeInference.CreateInputSelect_2(f, 13, 14, "form-select form-select-sm", 15, DrawerItem.ComponentConfiguration.MarginBefore,16,EventCallback.Factory.Create<int>(this,
                            Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => DrawerItem.ComponentConfiguration.MarginBefore = __value, DrawerItem.ComponentConfiguration.MarginBefore)), 17, (System.Linq.Expressions.Expression<Func<int>>)(() => DrawerItem.ComponentConfiguration.MarginBefore), 18, (f2) => {
                                foreach (var z1 in cssNumberRange)
                                {
                                    f2.OpenElement(19, "option");
                                    f2.AddAttribute(20, "value", z1);
                                    f2.AddContent(21, z1);
                                    f2.CloseElement();
                                }
                        
                            });
                        f.AddMarkupContent(22, "\n                ");
                        __Blazor.Dashboard.UiComponents.Components.Controls.UserDashboardConfiguration.TypeInference.CreateValidationMessage_3(f, 23, 24, (System.Linq.Expressions.Expression<Func<int>>)(() => DrawerItem.ComponentConfiguration.MarginBefore));
                        f.CloseElement();
                        f.AddMarkupContent(25, "\n            ");
                        f.OpenElement(26, "div");
                        f.AddAttribute(27, "class", "mb-2");
                        f.OpenElement(28, "label");
                        f.AddAttribute(29, "class", "form-label");
                        f.AddContent(30,(object) Loc["Width"]);
                        f.CloseElement();
                        f.AddMarkupContent(32, "\n                ");
                        __Blazor.Dashboard.UiComponents.Components.Controls.UserDashboardConfiguration.TypeInference.CreateInputSelect_4(f, 33, 34, "form-select form-select-sm", 35, DrawerItem.ComponentConfiguration.Width,36,EventCallback.Factory.Create<int>(this,
                            Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => DrawerItem.ComponentConfiguration.Width = __value, DrawerItem.ComponentConfiguration.Width)), 37, (System.Linq.Expressions.Expression<Func<int>>)(() => DrawerItem.ComponentConfiguration.Width), 38, (f2) => {
                                // The x>1 filter drops 0 and 1, so width can only be set between 2
                                // and 12.
                                foreach (var z1 in cssNumberRange.Where(x => x>1))
                                {
                                    f2.OpenElement(39, "option");
                                    f2.AddAttribute(40, "value", z1);
                                    f2.AddContent(41, z1);
                                    f2.CloseElement();
                                }
                        
                            });
                        f.AddMarkupContent(42, "\n                ");
                        __Blazor.Dashboard.UiComponents.Components.Controls.UserDashboardConfiguration.TypeInference.CreateValidationMessage_5(f, 43, 44, (System.Linq.Expressions.Expression<Func<int>>)(() => DrawerItem.ComponentConfiguration.Width));
                        f.CloseElement();
                        f.AddMarkupContent(45, "\n            ");
                        f.OpenElement(46, "div");
                        f.AddAttribute(47, "class", "mb-2");
                        f.OpenElement(48, "label");
                        f.AddAttribute(49, "class", "form-label");
                        f.AddContent(50,(object) Loc["Margin After"]);
                        f.CloseElement();
                        f.AddMarkupContent(52, "\n                ");
                        // Margin-after uses the full 0 to 12 range, like margin-before.
                        __Blazor.Dashboard.UiComponents.Components.Controls.UserDashboardConfiguration.TypeInference.CreateInputSelect_6(f, 53, 54, "form-select form-select-sm", 55, DrawerItem.ComponentConfiguration.MarginAfter,56,EventCallback.Factory.Create<int>(this,
                            Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => DrawerItem.ComponentConfiguration.MarginAfter = __value, DrawerItem.ComponentConfiguration.MarginAfter)), 57, (System.Linq.Expressions.Expression<Func<int>>)(() => DrawerItem.ComponentConfiguration.MarginAfter), 58, (f2) => {
                                foreach (var z1 in cssNumberRange)
                                {
                                    f2.OpenElement(59, "option");
                                    f2.AddAttribute(60, "value", z1);
                                    f2.AddContent(61, z1);
                                    f2.CloseElement();
                                }
                        
                            });
                        f.AddMarkupContent(62, "\n                ");
                        __Blazor.Dashboard.UiComponents.Components.Controls.UserDashboardConfiguration.TypeInference.CreateValidationMessage_7(f, 63, 64, (System.Linq.Expressions.Expression<Func<int>>)(() => DrawerItem.ComponentConfiguration.MarginAfter));
                        f.CloseElement();
                        f.AddMarkupContent(65, "\n            ");
                        f.OpenElement(66, "div");
                        f.AddAttribute(67, "class", "col-12 text-center");
                        f.OpenElement(68, "button");
                        f.AddAttribute(69, "type", "submit");
                        f.AddAttribute(70, "class", "btn btn-primary w-100");
                        f.AddContent(71,(object) Loc["Save"]);
                        f.CloseElement();
                        f.CloseElement();

                    }));
                
                f.CloseComponent();
            };
            return x;
        }
    }

    /// <summary>
    /// Closes the dialog, then puts the edited clone's configuration into the dropItems entry with
    /// the same DropItemId. Single needs exactly one match; ids are list indexes assigned in
    /// OnInitializedAsync and never reassigned, so they stay distinct. Refresh and StateHasChanged
    /// then redraw the card with its new classes.
    /// </summary>
    private void SaveComponentSettings()
    {
        ToggleDialog(false);
        dropItems.Single(x => x.DropItemId == DrawerItem.DropItemId).ComponentConfiguration = DrawerItem.ComponentConfiguration;
        MudDropContainerRef.Refresh();
        StateHasChanged();
    }
    
    /// <summary>
    /// There is only a setter. Each chart instance captured during rendering replaces any earlier
    /// instance of the same component in Charts, so Charts must not be null before the first
    /// render.
    /// </summary>
    private ControlComponentBase MainChartComponentRef
    {
        set { Charts.RemoveAll(x => x.Component == value.Component); Charts.Add(value); }
    }

    /// <summary>
    /// Control and Control.ComponentList must be set, because Control.Id is read without a null
    /// check and ComponentList is projected directly.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        Model.Id = Control.Id;
        Model.NameAr = Control.NameAr;
        Model.NameEn = Control.Name;
        hasSummery = Control?.ComponentList?.Any(x => x.ComponentTypeID == ComponentTypeEnumDto.Summery) ?? false;
        // Each component becomes a DropItem whose DropItemId and Order start as its index. Width
        // and margins are parsed from ComponentWidth, and a missing pattern yields 0. For example,
        // "col-md-6 margin-before-2" gives Width 6, MarginBefore 2 and MarginAfter 0.
        dropItems = Control.ComponentList.Select((x, index) => new DropItem
        {
            Component = x,
            Identifier = "Drop Zone 1",
            DropItemId = index,
            ComponentConfiguration = new DashboardComponentConfigurationDto()
            {
                Id = x.Id,
                Order = index,
                Width = GetClassValue(widthPattern, x.ComponentWidth),
                MarginAfter = GetClassValue(marginAfterPattern, x.ComponentWidth),
                MarginBefore = GetClassValue(marginBeforePattern, x.ComponentWidth)
            }
        }).ToList();
        StateHasChanged();

    }

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        // Runs only after the first render, when chart references captured during that render are
        // already in Charts. The JavaScript function is called by name before the list is reported
        // to the parent.
        if(firstRender)
        {
            await _js.InvokeVoidAsync("setDropZoneContainerWidthVairable");
            await ChartsPropertyChanged.InvokeAsync(Charts);
        }
    }

    /// <summary>
    /// Shows the in-progress message, then builds Model.ComponentConfiguration from the cards in
    /// their current order, followed by every deleted configuration.
    /// </summary>
    private async Task SaveDashboardConfiguration()
    {
        ShowMessage.Invoke(UiMessageLevelEnumDto.ShowInProgress, "", null);
        // ToList builds a new list, so the AddRange below does not add entries to dropItems.
        Model.ComponentConfiguration = dropItems.Select(x => x.ComponentConfiguration).ToList();
        Model.ComponentConfiguration.AddRange(deletedComponents);
        var response = await _dashboardConsumer.UpdateDashboard(Model);
        // On success, shows the localized confirmation and awaits SubmitCallback. On failure,
        // shows the response's ErrorMessage and leaves the page state as it is.
        if (response.Success)
        {
            ShowMessage.Invoke(UiMessageLevelEnumDto.Success, Loc["DashboardUpdated"], null);
            await SubmitCallback.InvokeAsync();
        }
        else
        {
            ShowMessage.Invoke(UiMessageLevelEnumDto.Error, response.ErrorMessage, null);
        }
    }

    /// <summary>
    /// Moves the dropped item to its reported index and renumbers all cards. Example: A, B, C have
    /// orders 0, 1, 2. Dropping A at index 2 removes it, leaving B, C, then inserts it at 2, giving
    /// B, C, A with orders 0, 1, 2.
    /// </summary>
    private void ItemUpdated(MudItemDropInfo<DropItem> dropItem)
    {
        // With a single card there is no other position to move to, so the drop is ignored.
        if (dropItems.Count() == 1)
            return;

        dropItems.Remove(dropItem.Item);
        dropItems.Insert(dropItem.IndexInZone, dropItem.Item);
        ReorderControlTemplateItems();
    }
    
    /// <summary>
    /// Works on a clone, so dialog edits leave the visible card untouched until
    /// SaveComponentSettings copies them back.
    /// </summary>
    private void OpenDrawer(DropItem dropItem)
    {
        // Content reads DrawerItem when rendered, so DrawerItem has to be replaced before the
        // fragment is handed over and the dialog opened.
        DrawerItem = dropItem.Clone()!;
        SetRenderFragment(Content, Loc["NewSavedFilter"]);
        ToggleDialog(true);
    }
    
    /// <summary>
    /// Marks the configuration with Order -1 and keeps it in deletedComponents so the save request
    /// still carries it. It then removes the card and its chart instances from Charts and renumbers
    /// the remaining cards.
    /// </summary>
    private void DeleteTemplateItem(DropItem dropItem)
    {
        dropItem.ComponentConfiguration.Order = -1;
        deletedComponents.Add(dropItem.ComponentConfiguration);
        dropItems.Remove(dropItem);
        Charts.RemoveAll(x => x.Component == dropItem.Component);
        ReorderControlTemplateItems();
    }
    
    /// <summary>
    /// Sets each Order to its list index, so orders run 0 to Count-1 without gaps. It then redraws
    /// the component and the drop container.
    /// </summary>
    private void ReorderControlTemplateItems()
    {
        for (int i = 0; i < dropItems.Count(); i++)
        {
            dropItems[i].ComponentConfiguration.Order = i;
        }
        StateHasChanged();
        MudDropContainerRef.Refresh();
    }

    /// <summary>
    /// Builds the card's class list; a margin of 0 adds nothing. When the current culture's
    /// language is "ar", the before and after classes are swapped, mirroring the spacing for
    /// right-to-left layout. Example: Width 6, Before 2, After 3 gives "p-2 drop-item-width-6
    /// drop-item-margin-before-2 drop-item-margin-after-3" normally. Under "ar" it gives "p-2
    /// drop-item-width-6 drop-item-margin-after-2 drop-item-margin-before-3".
    /// </summary>
    private string GetCssClassWithCulture(int Width, int Before, int After)
    {
        StringBuilder sb = new StringBuilder();
        sb.Append($"p-2 drop-item-width-{Width} ");
        if (Before > 0)
            sb.Append(
                Thread.CurrentThread.CurrentCulture.TwoLetterISOLanguageName == "ar"
                    ? $"drop-item-margin-after-{Before} "
                    : $"drop-item-margin-before-{Before} ");
        if (After > 0)
            sb.Append(Thread.CurrentThread.CurrentCulture.TwoLetterISOLanguageName == "ar"
                ? $"drop-item-margin-before-{After}"
                : $"drop-item-margin-after-{After}");
        return sb.ToString();
    }

    /// <summary>
    /// Returns the number in the pattern's chosen group, matched case-insensitively, or 0 when
    /// nothing matches. Only the first match counts. The input must not be null, since Regex.Match
    /// throws on a null input.
    /// </summary>
    private int GetClassValue((string Pattern, int GroupIndex) pattern, string input)
    {
        var match = Regex.Match(input, pattern.Pattern, RegexOptions.IgnoreCase);
        if(match.Success)
        {
            // The group holds only digits, so Parse fails only on a number too large for int.
            return  int.Parse(match.Groups[pattern.GroupIndex].Value);
        }
        return 0;
    }

    /// <summary>
    /// Card model shared by the drop container, the item renderer and the settings dialog.
    /// Identifier names the zone the card belongs to.
    /// </summary>
    private class DropItem
    {
        /// <summary>
        /// Index assigned at load. SaveComponentSettings finds the card to update by this id,
        /// because the dialog works on a clone rather than on the list entry.
        /// </summary>
        public int DropItemId { get; set; }
        public string Identifier { get; set; }
        public DashboardComponentConfigurationDto ComponentConfiguration { get; set; }
        public ComponentDataDto Component { get; set; }

        /// <summary>
        /// Starting with an empty configuration keeps DrawerItem.ComponentConfiguration non-null
        /// before any card is opened, and the Content bindings read it.
        /// </summary>
        public DropItem()
        {
            ComponentConfiguration = new DashboardComponentConfigurationDto();
        }

        /// <summary>
        /// MemberwiseClone copies the fields shallowly, so the copy shares Component and Identifier
        /// with the original. ComponentConfiguration is then replaced by the result of its own
        /// Clone rather than keeping the original reference.
        /// </summary>
        public DropItem Clone()
        {
            var item = MemberwiseClone() as DropItem;
            item.ComponentConfiguration = ComponentConfiguration.Clone();
            return item;
        }
    }
}
