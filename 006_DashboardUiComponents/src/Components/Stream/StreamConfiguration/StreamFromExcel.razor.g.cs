#pragma warning disable 1591

namespace Dashboard.UiComponents.Components.Stream.StreamConfiguration
{
    #line default
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using global::Microsoft.AspNetCore.Components;
#nullable restore
#line 1 "C:\DashboardFrontEnd-Clean1\src\Core\Dashboard.UiComponents\_Imports.razor"
using System.Net.Http;

#line default
#line hidden
#nullable disable
#nullable restore
#line 2 "C:\DashboardFrontEnd-Clean1\src\Core\Dashboard.UiComponents\_Imports.razor"
using System.Net.Http.Json;

#line default
#line hidden
#nullable disable
#nullable restore
#line 3 "C:\DashboardFrontEnd-Clean1\src\Core\Dashboard.UiComponents\_Imports.razor"
using System.Text.Json;

#line default
#line hidden
#nullable disable
#nullable restore
#line 4 "C:\DashboardFrontEnd-Clean1\src\Core\Dashboard.UiComponents\_Imports.razor"
using Microsoft.AspNetCore.Components;

#line default
#line hidden
#nullable disable
#nullable restore
#line 5 "C:\DashboardFrontEnd-Clean1\src\Core\Dashboard.UiComponents\_Imports.razor"
using Microsoft.AspNetCore.Components.Forms;

#line default
#line hidden
#nullable disable
#nullable restore
#line 6 "C:\DashboardFrontEnd-Clean1\src\Core\Dashboard.UiComponents\_Imports.razor"
using Microsoft.AspNetCore.Components.Routing;

#line default
#line hidden
#nullable disable
#nullable restore
#line 7 "C:\DashboardFrontEnd-Clean1\src\Core\Dashboard.UiComponents\_Imports.razor"
using Microsoft.AspNetCore.Components.Web;

#line default
#line hidden
#nullable disable
#nullable restore
#line 8 "C:\DashboardFrontEnd-Clean1\src\Core\Dashboard.UiComponents\_Imports.razor"
using static Microsoft.AspNetCore.Components.Web.RenderMode;

#line default
#line hidden
#nullable disable
#nullable restore
#line 9 "C:\DashboardFrontEnd-Clean1\src\Core\Dashboard.UiComponents\_Imports.razor"
using Microsoft.AspNetCore.Components.Web.Virtualization;

#line default
#line hidden
#nullable disable
#nullable restore
#line 10 "C:\DashboardFrontEnd-Clean1\src\Core\Dashboard.UiComponents\_Imports.razor"
using Microsoft.JSInterop;

#line default
#line hidden
#nullable disable
#nullable restore
#line 11 "C:\DashboardFrontEnd-Clean1\src\Core\Dashboard.UiComponents\_Imports.razor"
using System.Net.Http;

#line default
#line hidden
#nullable disable
#nullable restore
#line 12 "C:\DashboardFrontEnd-Clean1\src\Core\Dashboard.UiComponents\_Imports.razor"
using Syncfusion.Blazor;

#line default
#line hidden
#nullable disable
#nullable restore
#line 13 "C:\DashboardFrontEnd-Clean1\src\Core\Dashboard.UiComponents\_Imports.razor"

#line default
#line hidden
#nullable disable
#nullable restore
#line 14 "C:\DashboardFrontEnd-Clean1\src\Core\Dashboard.UiComponents\_Imports.razor"
using System.ComponentModel.DataAnnotations;

#line default
#line hidden
#nullable disable
#nullable restore
#line 15 "C:\DashboardFrontEnd-Clean1\src\Core\Dashboard.UiComponents\_Imports.razor"
using System.Linq.Expressions;

#line default
#line hidden
#nullable disable
#nullable restore
#line 16 "C:\DashboardFrontEnd-Clean1\src\Core\Dashboard.UiComponents\_Imports.razor"

#line default
#line hidden
#nullable disable
#nullable restore
#line 17 "C:\DashboardFrontEnd-Clean1\src\Core\Dashboard.UiComponents\_Imports.razor"

#line default
#line hidden
#nullable disable
#nullable restore
#line 18 "C:\DashboardFrontEnd-Clean1\src\Core\Dashboard.UiComponents\_Imports.razor"

#line default
#line hidden
#nullable disable
#nullable restore
#line 19 "C:\DashboardFrontEnd-Clean1\src\Core\Dashboard.UiComponents\_Imports.razor"
using Dashboard.Dto.ApiResponse;

#line default
#line hidden
#nullable disable
#nullable restore
#line 20 "C:\DashboardFrontEnd-Clean1\src\Core\Dashboard.UiComponents\_Imports.razor"

#line default
#line hidden
#nullable disable
#nullable restore
#line 21 "C:\DashboardFrontEnd-Clean1\src\Core\Dashboard.UiComponents\_Imports.razor"
using Dashboard.Dto.Enums;

#line default
#line hidden
#nullable disable
#nullable restore
#line 22 "C:\DashboardFrontEnd-Clean1\src\Core\Dashboard.UiComponents\_Imports.razor"
using Dashboard.UiComponents.Consumers;

#line default
#line hidden
#nullable disable
#nullable restore
#line 23 "C:\DashboardFrontEnd-Clean1\src\Core\Dashboard.UiComponents\_Imports.razor"

#line default
#line hidden
#nullable disable
#nullable restore
#line 24 "C:\DashboardFrontEnd-Clean1\src\Core\Dashboard.UiComponents\_Imports.razor"

#line default
#line hidden
#nullable disable
#nullable restore
#line 25 "C:\DashboardFrontEnd-Clean1\src\Core\Dashboard.UiComponents\_Imports.razor"
using Dashboard.Dto.Enums;

#line default
#line hidden
#nullable disable
#nullable restore
#line 26 "C:\DashboardFrontEnd-Clean1\src\Core\Dashboard.UiComponents\_Imports.razor"

#line default
#line hidden
#nullable disable
#nullable restore
#line 27 "C:\DashboardFrontEnd-Clean1\src\Core\Dashboard.UiComponents\_Imports.razor"
using Dashboard.Dto.ApiResponse;

#line default
#line hidden
#nullable disable
#nullable restore
#line 28 "C:\DashboardFrontEnd-Clean1\src\Core\Dashboard.UiComponents\_Imports.razor"

#line default
#line hidden
#nullable disable
#nullable restore
#line 29 "C:\DashboardFrontEnd-Clean1\src\Core\Dashboard.UiComponents\_Imports.razor"
using Dashboard.Dto.Localization;

#line default
#line hidden
#nullable disable
#nullable restore
#line 30 "C:\DashboardFrontEnd-Clean1\src\Core\Dashboard.UiComponents\_Imports.razor"
using Microsoft.Extensions.Options;

#line default
#line hidden
#nullable disable
#nullable restore
#line 31 "C:\DashboardFrontEnd-Clean1\src\Core\Dashboard.UiComponents\_Imports.razor"
using Microsoft.Extensions.Localization;

#line default
#line hidden
#nullable disable
#nullable restore
#line 32 "C:\DashboardFrontEnd-Clean1\src\Core\Dashboard.UiComponents\_Imports.razor"

#line default
#line hidden
#nullable disable
#nullable restore
#line 33 "C:\DashboardFrontEnd-Clean1\src\Core\Dashboard.UiComponents\_Imports.razor"
using Dashboard.UiComponents.Components.BaseComponents;

#line default
#line hidden
#nullable disable
#nullable restore
#line 34 "C:\DashboardFrontEnd-Clean1\src\Core\Dashboard.UiComponents\_Imports.razor"

#line default
#line hidden
#nullable disable
#nullable restore
#line 35 "C:\DashboardFrontEnd-Clean1\src\Core\Dashboard.UiComponents\_Imports.razor"

#line default
#line hidden
#nullable disable
#nullable restore
#line 36 "C:\DashboardFrontEnd-Clean1\src\Core\Dashboard.UiComponents\_Imports.razor"

#line default
#line hidden
#nullable disable
#nullable restore
#line 37 "C:\DashboardFrontEnd-Clean1\src\Core\Dashboard.UiComponents\_Imports.razor"

#line default
#line hidden
#nullable disable
#nullable restore
#line 38 "C:\DashboardFrontEnd-Clean1\src\Core\Dashboard.UiComponents\_Imports.razor"
using Dashboard.UiComponents.Components.Loader;

#line default
#line hidden
#nullable disable
#nullable restore
#line 39 "C:\DashboardFrontEnd-Clean1\src\Core\Dashboard.UiComponents\_Imports.razor"

#line default
#line hidden
#nullable disable
#nullable restore
#line 40 "C:\DashboardFrontEnd-Clean1\src\Core\Dashboard.UiComponents\_Imports.razor"

#line default
#line hidden
#nullable disable
#nullable restore
#line 41 "C:\DashboardFrontEnd-Clean1\src\Core\Dashboard.UiComponents\_Imports.razor"

#line default
#line hidden
#nullable disable
#nullable restore
#line 42 "C:\DashboardFrontEnd-Clean1\src\Core\Dashboard.UiComponents\_Imports.razor"
using Dashboard.UiComponents.Components.Stream.StreamConfiguration;

#line default
#line hidden
#nullable disable
#nullable restore
#line 1 "C:\DashboardFrontEnd-Clean1\src\Core\Dashboard.UiComponents\Components\Stream\StreamConfiguration\StreamFromExcel.razor"
using MudBlazor;

#line default
#line hidden
#nullable disable
#nullable restore
#line 2 "C:\DashboardFrontEnd-Clean1\src\Core\Dashboard.UiComponents\Components\Stream\StreamConfiguration\StreamFromExcel.razor"
using Dashboard.Dto.ApiResponse;

#line default
#line hidden
#nullable disable
#nullable restore
#line 3 "C:\DashboardFrontEnd-Clean1\src\Core\Dashboard.UiComponents\Components\Stream\StreamConfiguration\StreamFromExcel.razor"
using Dashboard.Dto.DataRequest;

#line default
#line hidden
#nullable disable
#nullable restore
#line 4 "C:\DashboardFrontEnd-Clean1\src\Core\Dashboard.UiComponents\Components\Stream\StreamConfiguration\StreamFromExcel.razor"
using Dashboard.Dto.DynamicStream;

#line default
#line hidden
#nullable disable
#nullable restore
#line 5 "C:\DashboardFrontEnd-Clean1\src\Core\Dashboard.UiComponents\Components\Stream\StreamConfiguration\StreamFromExcel.razor"
using Dashboard.UiComponents.Helpers;

#line default
#line hidden
#nullable disable
#nullable restore
#line 6 "C:\DashboardFrontEnd-Clean1\src\Core\Dashboard.UiComponents\Components\Stream\StreamConfiguration\StreamFromExcel.razor"
using Dashboard.UiComponents.Consumers;

#line default
#line hidden
#nullable disable
    public class StreamFromExcel : Microsoft.AspNetCore.Components.ComponentBase, INotificationService
    {
        #pragma warning disable 1998
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<Dashboard.UiComponents.Components.Loader.LoaderBaseComponent>(0);
            __builder.AddComponentParameter(1, "IsLoading", 
#nullable restore
#line 45 "C:\DashboardFrontEnd-Clean1\src\Core\Dashboard.UiComponents\Components\Stream\StreamConfiguration\StreamFromExcel.razor"
                  isLoading

#line default
#line hidden
#nullable disable
            );
            __builder.AddAttribute(2, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)(__builder2 => {
                __builder2.OpenElement(3, "div");
                __builder2.AddAttribute(4, "class", "page-header d-flex justify-content-between align-items-center ");
                __builder2.AddAttribute(5, "b-38dhocfd8v");
                __builder2.OpenElement(6, "div");
                __builder2.AddAttribute(7, "class", "d-flex gap-2 align-items-center");
                __builder2.AddAttribute(8, "b-38dhocfd8v");
#nullable restore
#line 48 "C:\DashboardFrontEnd-Clean1\src\Core\Dashboard.UiComponents\Components\Stream\StreamConfiguration\StreamFromExcel.razor"
                 if (BackNavigation != null)
                {

#line default
#line hidden
#nullable disable
#nullable restore
#line 49 "C:\DashboardFrontEnd-Clean1\src\Core\Dashboard.UiComponents\Components\Stream\StreamConfiguration\StreamFromExcel.razor"
                     __builder2.AddContent(9, BackNavigation);

#line default
#line hidden
#nullable disable
#nullable restore
#line 50 "C:\DashboardFrontEnd-Clean1\src\Core\Dashboard.UiComponents\Components\Stream\StreamConfiguration\StreamFromExcel.razor"
                }

#line default
#line hidden
#nullable disable
                __builder2.OpenElement(10, "h2");
                __builder2.AddAttribute(11, "class", "page-headline");
                __builder2.AddAttribute(12, "b-38dhocfd8v");
                __builder2.AddContent(13, 
#nullable restore
#line 51 "C:\DashboardFrontEnd-Clean1\src\Core\Dashboard.UiComponents\Components\Stream\StreamConfiguration\StreamFromExcel.razor"
                     Loc["NewStreamFromExcelFile"]

#line default
#line hidden
#nullable disable
                );
                __builder2.CloseElement();
                __builder2.CloseElement();
                __builder2.AddMarkupContent(14, "\n        ");
                __builder2.OpenElement(15, "div");
                __builder2.AddAttribute(16, "class", "action-btn-list");
                __builder2.AddAttribute(17, "b-38dhocfd8v");
                __builder2.OpenComponent<Microsoft.AspNetCore.Components.Forms.InputFile>(18);
                __builder2.AddComponentParameter(19, "hidden", 
#nullable restore
#line 53 "C:\DashboardFrontEnd-Clean1\src\Core\Dashboard.UiComponents\Components\Stream\StreamConfiguration\StreamFromExcel.razor"
             true

#line default
#line hidden
#nullable disable
                );
                __builder2.AddComponentParameter(20, "OnChange", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Forms.InputFileChangeEventArgs>(this, 
#nullable restore
#line 54 "C:\DashboardFrontEnd-Clean1\src\Core\Dashboard.UiComponents\Components\Stream\StreamConfiguration\StreamFromExcel.razor"
                      FileSelected

#line default
#line hidden
#nullable disable
                ));
                __builder2.AddComponentParameter(21, "accept", ".csv,.xls,.xlsx");
                __builder2.AddComponentReferenceCapture(22, (__value) => {
#nullable restore
#line 52 "C:\DashboardFrontEnd-Clean1\src\Core\Dashboard.UiComponents\Components\Stream\StreamConfiguration\StreamFromExcel.razor"
                       inputFile = (Microsoft.AspNetCore.Components.Forms.InputFile)__value;

#line default
#line hidden
#nullable disable
                }
                );
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(23, "\n            ");
                __builder2.OpenElement(24, "button");
                __builder2.AddAttribute(25, "class", "btn btn-outline-light");
                __builder2.AddAttribute(26, "type", "button");
                __builder2.AddAttribute(27, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, 
#nullable restore
#line 56 "C:\DashboardFrontEnd-Clean1\src\Core\Dashboard.UiComponents\Components\Stream\StreamConfiguration\StreamFromExcel.razor"
                                                                                                    TriggerFileUplaodContext

#line default
#line hidden
#nullable disable
                ));
                __builder2.AddAttribute(28, "b-38dhocfd8v");
                __builder2.OpenElement(29, "span");
                __builder2.AddAttribute(30, "class", "icon");
                __builder2.AddAttribute(31, "b-38dhocfd8v");
                __builder2.OpenComponent<SVGCrud>(32);
                __builder2.AddComponentParameter(33, "SVGType", 
#nullable restore
#line 58 "C:\DashboardFrontEnd-Clean1\src\Core\Dashboard.UiComponents\Components\Stream\StreamConfiguration\StreamFromExcel.razor"
                              SVGCrud.SVGTypeEnum.Upload

#line default
#line hidden
#nullable disable
                );
                __builder2.CloseComponent();
                __builder2.CloseElement();
                __builder2.AddMarkupContent(34, "\n                ");
                __builder2.AddContent(35, 
#nullable restore
#line 59 "C:\DashboardFrontEnd-Clean1\src\Core\Dashboard.UiComponents\Components\Stream\StreamConfiguration\StreamFromExcel.razor"
                     Loc["Upload_Preview"]

#line default
#line hidden
#nullable disable
                );
                __builder2.CloseElement();
                __builder2.AddMarkupContent(36, "\n            ");
                __builder2.OpenElement(37, "button");
                __builder2.AddAttribute(38, "disabled", 
#nullable restore
#line 61 "C:\DashboardFrontEnd-Clean1\src\Core\Dashboard.UiComponents\Components\Stream\StreamConfiguration\StreamFromExcel.razor"
                                    !FileUploaded

#line default
#line hidden
#nullable disable
                );
                __builder2.AddAttribute(39, "class", "btn btn-primary");
                __builder2.AddAttribute(40, "type", "submit");
                __builder2.AddAttribute(41, "form", 
#nullable restore
#line 61 "C:\DashboardFrontEnd-Clean1\src\Core\Dashboard.UiComponents\Components\Stream\StreamConfiguration\StreamFromExcel.razor"
                                                                             $"{UniqeId}-upload-from-excel"

#line default
#line hidden
#nullable disable
                );
                __builder2.AddAttribute(42, "b-38dhocfd8v");
                __builder2.OpenElement(43, "span");
                __builder2.AddAttribute(44, "class", "icon");
                __builder2.AddAttribute(45, "b-38dhocfd8v");
                __builder2.OpenComponent<SVGCrud>(46);
                __builder2.AddComponentParameter(47, "SVGType", 
#nullable restore
#line 63 "C:\DashboardFrontEnd-Clean1\src\Core\Dashboard.UiComponents\Components\Stream\StreamConfiguration\StreamFromExcel.razor"
                              SVGCrud.SVGTypeEnum.Database

#line default
#line hidden
#nullable disable
                );
                __builder2.CloseComponent();
                __builder2.CloseElement();
                __builder2.AddMarkupContent(48, "\n                ");
                __builder2.AddContent(49, 
#nullable restore
#line 64 "C:\DashboardFrontEnd-Clean1\src\Core\Dashboard.UiComponents\Components\Stream\StreamConfiguration\StreamFromExcel.razor"
                     Loc["CreateStream"]

#line default
#line hidden
#nullable disable
                );
                __builder2.CloseElement();
                __builder2.CloseElement();
                __builder2.CloseElement();
                __builder2.AddMarkupContent(50, "\n    ");
                __builder2.OpenElement(51, "div");
                __builder2.AddAttribute(52, "class", "page-body");
                __builder2.AddAttribute(53, "b-38dhocfd8v");
                __builder2.OpenComponent<Microsoft.AspNetCore.Components.Forms.EditForm>(54);
                __builder2.AddComponentParameter(55, "id", 
#nullable restore
#line 68 "C:\DashboardFrontEnd-Clean1\src\Core\Dashboard.UiComponents\Components\Stream\StreamConfiguration\StreamFromExcel.razor"
                         $"{UniqeId}-upload-from-excel"

#line default
#line hidden
#nullable disable
                );
                __builder2.AddComponentParameter(56, "Model", 
#nullable restore
#line 68 "C:\DashboardFrontEnd-Clean1\src\Core\Dashboard.UiComponents\Components\Stream\StreamConfiguration\StreamFromExcel.razor"
                                                            Model

#line default
#line hidden
#nullable disable
                );
                __builder2.AddComponentParameter(57, "OnValidSubmit", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Forms.EditContext>(this, 
#nullable restore
#line 68 "C:\DashboardFrontEnd-Clean1\src\Core\Dashboard.UiComponents\Components\Stream\StreamConfiguration\StreamFromExcel.razor"
                                                                                                                         Submit

#line default
#line hidden
#nullable disable
                ));
                __builder2.AddAttribute(58, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment<Microsoft.AspNetCore.Components.Forms.EditContext>)((context) => (__builder3) => {
                    __builder3.OpenComponent<Microsoft.AspNetCore.Components.Forms.DataAnnotationsValidator>(59);
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(60, "\n            ");
                    __builder3.OpenElement(61, "div");
                    __builder3.AddAttribute(62, "class", "row");
                    __builder3.AddAttribute(63, "b-38dhocfd8v");
                    __builder3.OpenElement(64, "div");
                    __builder3.AddAttribute(65, "class", "col-lg-6 col-sm-12 mb-1");
                    __builder3.AddAttribute(66, "b-38dhocfd8v");
                    __builder3.OpenElement(67, "label");
                    __builder3.AddAttribute(68, "for", "stramNameEn");
                    __builder3.AddAttribute(69, "b-38dhocfd8v");
                    __builder3.AddContent(70, 
#nullable restore
#line 71 "C:\DashboardFrontEnd-Clean1\src\Core\Dashboard.UiComponents\Components\Stream\StreamConfiguration\StreamFromExcel.razor"
                         Loc["Stream Name En"]

#line default
#line hidden
#nullable disable
                    );
                    __builder3.CloseElement();
                    __builder3.AddMarkupContent(71, "\n                    ");
                    __builder3.OpenComponent<Microsoft.AspNetCore.Components.Forms.InputText>(72);
                    __builder3.AddComponentParameter(73, "id", "stramNameEn");
                    __builder3.AddComponentParameter(74, "class", "form-control");
                    __builder3.AddComponentParameter(75, "Value", 
#nullable restore
#line 72 "C:\DashboardFrontEnd-Clean1\src\Core\Dashboard.UiComponents\Components\Stream\StreamConfiguration\StreamFromExcel.razor"
                                                            Model.StreamNameEn

#line default
#line hidden
#nullable disable
                    );
                    __builder3.AddComponentParameter(76, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Model.StreamNameEn = __value, Model.StreamNameEn)));
                    __builder3.AddComponentParameter(77, "ValueExpression", (System.Linq.Expressions.Expression<System.Func<System.String>>)(() => Model.StreamNameEn));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(78, "\n                    ");
                    __Blazor.Dashboard.UiComponents.Components.Stream.StreamConfiguration.StreamFromExcel.TypeInference.CreateValidationMessage_0(__builder3, 79, 80, 
#nullable restore
#line 73 "C:\DashboardFrontEnd-Clean1\src\Core\Dashboard.UiComponents\Components\Stream\StreamConfiguration\StreamFromExcel.razor"
                                                                                                     () => Model.StreamNameEn

#line default
#line hidden
#nullable disable
                    );
                    __builder3.CloseElement();
                    __builder3.AddMarkupContent(81, "\n                ");
                    __builder3.OpenElement(82, "div");
                    __builder3.AddAttribute(83, "class", "col-lg-6 col-sm-12 mb-1");
                    __builder3.AddAttribute(84, "b-38dhocfd8v");
                    __builder3.OpenElement(85, "label");
                    __builder3.AddAttribute(86, "for", "stramNameAr");
                    __builder3.AddAttribute(87, "b-38dhocfd8v");
                    __builder3.AddContent(88, 
#nullable restore
#line 79 "C:\DashboardFrontEnd-Clean1\src\Core\Dashboard.UiComponents\Components\Stream\StreamConfiguration\StreamFromExcel.razor"
                         Loc["Stream Name Ar"]

#line default
#line hidden
#nullable disable
                    );
                    __builder3.CloseElement();
                    __builder3.AddMarkupContent(89, "\n                    ");
                    __builder3.OpenComponent<Microsoft.AspNetCore.Components.Forms.InputText>(90);
                    __builder3.AddComponentParameter(91, "id", "stramNameAr");
                    __builder3.AddComponentParameter(92, "class", "form-control");
                    __builder3.AddComponentParameter(93, "Value", 
#nullable restore
#line 80 "C:\DashboardFrontEnd-Clean1\src\Core\Dashboard.UiComponents\Components\Stream\StreamConfiguration\StreamFromExcel.razor"
                                                            Model.StreamNameAr

#line default
#line hidden
#nullable disable
                    );
                    __builder3.AddComponentParameter(94, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Model.StreamNameAr = __value, Model.StreamNameAr)));
                    __builder3.AddComponentParameter(95, "ValueExpression", (System.Linq.Expressions.Expression<System.Func<System.String>>)(() => Model.StreamNameAr));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(96, "\n                    ");
                    __Blazor.Dashboard.UiComponents.Components.Stream.StreamConfiguration.StreamFromExcel.TypeInference.CreateValidationMessage_1(__builder3, 97, 98, 
#nullable restore
#line 81 "C:\DashboardFrontEnd-Clean1\src\Core\Dashboard.UiComponents\Components\Stream\StreamConfiguration\StreamFromExcel.razor"
                                                                                                            () => Model.StreamNameAr

#line default
#line hidden
#nullable disable
                    );
                    __builder3.CloseElement();
                    __builder3.AddMarkupContent(99, "\n                ");
                    __builder3.OpenElement(100, "div");
                    __builder3.AddAttribute(101, "class", "col-lg-6 col-sm-12 mb-1");
                    __builder3.AddAttribute(102, "b-38dhocfd8v");
                    __builder3.OpenElement(103, "label");
                    __builder3.AddAttribute(104, "for", "tableName");
                    __builder3.AddAttribute(105, "b-38dhocfd8v");
                    __builder3.AddContent(106, 
#nullable restore
#line 87 "C:\DashboardFrontEnd-Clean1\src\Core\Dashboard.UiComponents\Components\Stream\StreamConfiguration\StreamFromExcel.razor"
                         Loc["Table Name"]

#line default
#line hidden
#nullable disable
                    );
                    __builder3.CloseElement();
                    __builder3.AddMarkupContent(107, "\n                    ");
                    __builder3.OpenComponent<Microsoft.AspNetCore.Components.Forms.InputText>(108);
                    __builder3.AddComponentParameter(109, "id", "tableName");
                    __builder3.AddComponentParameter(110, "class", "form-control");
                    __builder3.AddComponentParameter(111, "Value", 
#nullable restore
#line 88 "C:\DashboardFrontEnd-Clean1\src\Core\Dashboard.UiComponents\Components\Stream\StreamConfiguration\StreamFromExcel.razor"
                                                            Model.TableName

#line default
#line hidden
#nullable disable
                    );
                    __builder3.AddComponentParameter(112, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Model.TableName = __value, Model.TableName)));
                    __builder3.AddComponentParameter(113, "ValueExpression", (System.Linq.Expressions.Expression<System.Func<System.String>>)(() => Model.TableName));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(114, "\n                    ");
                    __Blazor.Dashboard.UiComponents.Components.Stream.StreamConfiguration.StreamFromExcel.TypeInference.CreateValidationMessage_2(__builder3, 115, 116, 
#nullable restore
#line 89 "C:\DashboardFrontEnd-Clean1\src\Core\Dashboard.UiComponents\Components\Stream\StreamConfiguration\StreamFromExcel.razor"
                                                                                                     () => Model.TableName

#line default
#line hidden
#nullable disable
                    );
                    __builder3.CloseElement();
                    __builder3.AddMarkupContent(117, "\n                ");
                    __builder3.OpenElement(118, "div");
                    __builder3.AddAttribute(119, "class", "col-lg-6 col-sm-12 mb-1");
                    __builder3.AddAttribute(120, "b-38dhocfd8v");
                    __builder3.OpenElement(121, "label");
                    __builder3.AddAttribute(122, "for", "tableShortName");
                    __builder3.AddAttribute(123, "b-38dhocfd8v");
                    __builder3.AddContent(124, 
#nullable restore
#line 95 "C:\DashboardFrontEnd-Clean1\src\Core\Dashboard.UiComponents\Components\Stream\StreamConfiguration\StreamFromExcel.razor"
                         Loc["Table Short Name"]

#line default
#line hidden
#nullable disable
                    );
                    __builder3.CloseElement();
                    __builder3.AddMarkupContent(125, "\n                    ");
                    __builder3.OpenComponent<Microsoft.AspNetCore.Components.Forms.InputText>(126);
                    __builder3.AddComponentParameter(127, "id", "tableShortName");
                    __builder3.AddComponentParameter(128, "class", "form-control");
                    __builder3.AddComponentParameter(129, "Value", 
#nullable restore
#line 96 "C:\DashboardFrontEnd-Clean1\src\Core\Dashboard.UiComponents\Components\Stream\StreamConfiguration\StreamFromExcel.razor"
                                                            Model.TableShortName

#line default
#line hidden
#nullable disable
                    );
                    __builder3.AddComponentParameter(130, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Model.TableShortName = __value, Model.TableShortName)));
                    __builder3.AddComponentParameter(131, "ValueExpression", (System.Linq.Expressions.Expression<System.Func<System.String>>)(() => Model.TableShortName));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(132, "\n                    ");
                    __Blazor.Dashboard.UiComponents.Components.Stream.StreamConfiguration.StreamFromExcel.TypeInference.CreateValidationMessage_3(__builder3, 133, 134, 
#nullable restore
#line 97 "C:\DashboardFrontEnd-Clean1\src\Core\Dashboard.UiComponents\Components\Stream\StreamConfiguration\StreamFromExcel.razor"
                                                                                                         () => Model.TableShortName

#line default
#line hidden
#nullable disable
                    );
                    __builder3.CloseElement();
                    __builder3.AddMarkupContent(135, "\n                ");
                    __builder3.OpenElement(136, "div");
                    __builder3.AddAttribute(137, "class", "col-12 mt-2");
                    __builder3.AddAttribute(138, "b-38dhocfd8v");
#nullable restore
#line 102 "C:\DashboardFrontEnd-Clean1\src\Core\Dashboard.UiComponents\Components\Stream\StreamConfiguration\StreamFromExcel.razor"
                     if (Model.Header.Any())
                    {

#line default
#line hidden
#nullable disable
                        __builder3.OpenElement(139, "label");
                        __builder3.AddAttribute(140, "b-38dhocfd8v");
                        __builder3.AddContent(141, 
#nullable restore
#line 103 "C:\DashboardFrontEnd-Clean1\src\Core\Dashboard.UiComponents\Components\Stream\StreamConfiguration\StreamFromExcel.razor"
                             Loc["Preview Data"]

#line default
#line hidden
#nullable disable
                        );
                        __builder3.CloseElement();
                        __builder3.AddMarkupContent(142, "\n                        ");
                        __Blazor.Dashboard.UiComponents.Components.Stream.StreamConfiguration.StreamFromExcel.TypeInference.CreateValidationMessage_4(__builder3, 143, 144, 
#nullable restore
#line 104 "C:\DashboardFrontEnd-Clean1\src\Core\Dashboard.UiComponents\Components\Stream\StreamConfiguration\StreamFromExcel.razor"
                                                                          () => Model.Header

#line default
#line hidden
#nullable disable
                        );
                        __builder3.AddMarkupContent(145, "\n                        ");
                        __builder3.OpenElement(146, "div");
                        __builder3.AddAttribute(147, "class", "overflow-scroll");
                        __builder3.AddAttribute(148, "b-38dhocfd8v");
                        __builder3.OpenElement(149, "table");
                        __builder3.AddAttribute(150, "class", "table");
                        __builder3.AddAttribute(151, "b-38dhocfd8v");
                        __builder3.OpenElement(152, "thead");
                        __builder3.AddAttribute(153, "b-38dhocfd8v");
                        __builder3.OpenElement(154, "tr");
                        __builder3.AddAttribute(155, "b-38dhocfd8v");
#nullable restore
#line 107 "C:\DashboardFrontEnd-Clean1\src\Core\Dashboard.UiComponents\Components\Stream\StreamConfiguration\StreamFromExcel.razor"
                             foreach (var head in Model.Header)
                            {
                                var switchId = GetCheckboxId();

#line default
#line hidden
#nullable disable
                            __builder3.OpenElement(156, "th");
                            __builder3.AddAttribute(157, "class", "preview-th");
                            __builder3.AddAttribute(158, "b-38dhocfd8v");
                            __builder3.OpenElement(159, "div");
                            __builder3.AddAttribute(160, "class", "d-flex d-flex justify-content-between");
                            __builder3.AddAttribute(161, "style", "min-width: 150px;");
                            __builder3.AddAttribute(162, "b-38dhocfd8v");
                            __builder3.OpenElement(163, "label");
                            __builder3.AddAttribute(164, "class", "mr-3");
                            __builder3.AddAttribute(165, "b-38dhocfd8v");
                            __builder3.AddContent(166, 
#nullable restore
#line 111 "C:\DashboardFrontEnd-Clean1\src\Core\Dashboard.UiComponents\Components\Stream\StreamConfiguration\StreamFromExcel.razor"
                                             head.ColumnName

#line default
#line hidden
#nullable disable
                            );
                            __builder3.CloseElement();
                            __builder3.AddMarkupContent(167, "\n                                                    ");
                            __builder3.OpenElement(168, "div");
                            __builder3.AddAttribute(169, "class", "form-switch custom");
                            __builder3.AddAttribute(170, "b-38dhocfd8v");
                            __builder3.OpenElement(171, "input");
                            __builder3.AddAttribute(172, "id", 
#nullable restore
#line 113 "C:\DashboardFrontEnd-Clean1\src\Core\Dashboard.UiComponents\Components\Stream\StreamConfiguration\StreamFromExcel.razor"
                                        switchId

#line default
#line hidden
#nullable disable
                            );
                            __builder3.AddAttribute(173, "title", 
#nullable restore
#line 113 "C:\DashboardFrontEnd-Clean1\src\Core\Dashboard.UiComponents\Components\Stream\StreamConfiguration\StreamFromExcel.razor"
                                                                   Loc["Include Column"]

#line default
#line hidden
#nullable disable
                            );
                            __builder3.AddAttribute(174, "type", "checkbox");
                            __builder3.AddAttribute(175, "role", "switch");
                            __builder3.AddAttribute(176, "checked", Microsoft.AspNetCore.Components.BindConverter.FormatValue(
#nullable restore
#line 115 "C:\DashboardFrontEnd-Clean1\src\Core\Dashboard.UiComponents\Components\Stream\StreamConfiguration\StreamFromExcel.razor"
                                                                                 head.IncludeColumn

#line default
#line hidden
#nullable disable
                            ));
                            __builder3.AddAttribute(177, "onchange", Microsoft.AspNetCore.Components.EventCallback.Factory.CreateBinder(this, __value => head.IncludeColumn = __value, head.IncludeColumn));
                            __builder3.SetUpdatesAttributeName("checked");
                            __builder3.AddAttribute(178, "b-38dhocfd8v");
                            __builder3.CloseElement();
                            __builder3.AddMarkupContent(179, "\n                                                        ");
                            __builder3.OpenElement(180, "label");
                            __builder3.AddAttribute(181, "for", 
#nullable restore
#line 117 "C:\DashboardFrontEnd-Clean1\src\Core\Dashboard.UiComponents\Components\Stream\StreamConfiguration\StreamFromExcel.razor"
                                                       switchId

#line default
#line hidden
#nullable disable
                            );
                            __builder3.AddAttribute(182, "b-38dhocfd8v");
                            __builder3.AddMarkupContent(183, "<span class=\"toggler-icon\" b-38dhocfd8v></span>");
                            __builder3.CloseElement();
                            __builder3.CloseElement();
                            __builder3.CloseElement();
                            __builder3.AddMarkupContent(184, "\n                                                ");
                            __Blazor.Dashboard.UiComponents.Components.Stream.StreamConfiguration.StreamFromExcel.TypeInference.CreateInputSelect_5(__builder3, 185, 186, 
#nullable restore
#line 119 "C:\DashboardFrontEnd-Clean1\src\Core\Dashboard.UiComponents\Components\Stream\StreamConfiguration\StreamFromExcel.razor"
                                                    head.ColumnName

#line default
#line hidden
#nullable disable
                            , 187, "form-select form-select-sm " + (
#nullable restore
#line 120 "C:\DashboardFrontEnd-Clean1\src\Core\Dashboard.UiComponents\Components\Stream\StreamConfiguration\StreamFromExcel.razor"
                                                                        ColumnTypeUndefined(head.ColumnType)

#line default
#line hidden
#nullable disable
                            ), 188, 
#nullable restore
#line 122 "C:\DashboardFrontEnd-Clean1\src\Core\Dashboard.UiComponents\Components\Stream\StreamConfiguration\StreamFromExcel.razor"
                                                 head.ColumnType

#line default
#line hidden
#nullable disable
                            , 189, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Dashboard.Dto.Enums.ColumnTypeEnumDto>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => head.ColumnType = __value, head.ColumnType)), 190, (System.Linq.Expressions.Expression<System.Func<Dashboard.Dto.Enums.ColumnTypeEnumDto>>)(() => head.ColumnType), 191, (__builder4) => {
#nullable restore
#line 129 "C:\DashboardFrontEnd-Clean1\src\Core\Dashboard.UiComponents\Components\Stream\StreamConfiguration\StreamFromExcel.razor"
                                                 foreach (var item in ColumnTypes)
                                                {

#line default
#line hidden
#nullable disable
                                                    __builder4.OpenElement(192, "option");
                                                    __builder4.AddAttribute(193, "value", (object)(
#nullable restore
#line 131 "C:\DashboardFrontEnd-Clean1\src\Core\Dashboard.UiComponents\Components\Stream\StreamConfiguration\StreamFromExcel.razor"
                                                              item.Item1

#line default
#line hidden
#nullable disable
                                                    ));
                                                    __builder4.AddAttribute(194, "b-38dhocfd8v");
                                                    __builder4.AddContent(195, 
#nullable restore
#line 131 "C:\DashboardFrontEnd-Clean1\src\Core\Dashboard.UiComponents\Components\Stream\StreamConfiguration\StreamFromExcel.razor"
                                                                         item.Item2

#line default
#line hidden
#nullable disable
                                                    );
                                                    __builder4.CloseElement();
#nullable restore
#line 132 "C:\DashboardFrontEnd-Clean1\src\Core\Dashboard.UiComponents\Components\Stream\StreamConfiguration\StreamFromExcel.razor"
                                                }

#line default
#line hidden
#nullable disable
                                            }
                            );
                            __builder3.CloseElement();
#nullable restore
#line 135 "C:\DashboardFrontEnd-Clean1\src\Core\Dashboard.UiComponents\Components\Stream\StreamConfiguration\StreamFromExcel.razor"
                            }

#line default
#line hidden
#nullable disable
                            __builder3.CloseElement();
                            __builder3.CloseElement();
#nullable restore
#line 139 "C:\DashboardFrontEnd-Clean1\src\Core\Dashboard.UiComponents\Components\Stream\StreamConfiguration\StreamFromExcel.razor"
                         if (PreviewData.Any())
                        {

#line default
#line hidden
#nullable disable
                            __builder3.OpenElement(196, "tbody");
                            __builder3.AddAttribute(197, "b-38dhocfd8v");
#nullable restore
#line 141 "C:\DashboardFrontEnd-Clean1\src\Core\Dashboard.UiComponents\Components\Stream\StreamConfiguration\StreamFromExcel.razor"
                             foreach (var item in PreviewData)
                            {

#line default
#line hidden
#nullable disable
                            __builder3.OpenElement(198, "tr");
                            __builder3.AddAttribute(199, "b-38dhocfd8v");
#nullable restore
#line 143 "C:\DashboardFrontEnd-Clean1\src\Core\Dashboard.UiComponents\Components\Stream\StreamConfiguration\StreamFromExcel.razor"
                                 foreach (var s in item)
                                {

#line default
#line hidden
#nullable disable
                                __builder3.OpenElement(200, "td");
                                __builder3.AddAttribute(201, "b-38dhocfd8v");
                                __builder3.AddContent(202, 
#nullable restore
#line 145 "C:\DashboardFrontEnd-Clean1\src\Core\Dashboard.UiComponents\Components\Stream\StreamConfiguration\StreamFromExcel.razor"
                                     s

#line default
#line hidden
#nullable disable
                                );
                                __builder3.CloseElement();
#nullable restore
#line 146 "C:\DashboardFrontEnd-Clean1\src\Core\Dashboard.UiComponents\Components\Stream\StreamConfiguration\StreamFromExcel.razor"
                                }

#line default
#line hidden
#nullable disable
                            __builder3.CloseElement();
                            }
                            __builder3.CloseElement();
                        }
                            __builder3.CloseElement();
                            __builder3.CloseElement();
#nullable restore
#line 157 "C:\DashboardFrontEnd-Clean1\src\Core\Dashboard.UiComponents\Components\Stream\StreamConfiguration\StreamFromExcel.razor"
                    }

#line default
#line hidden
#nullable disable
                    __builder3.CloseElement();
                    __builder3.CloseElement();
}
                ));
                __builder2.AddComponentReferenceCapture(203, (__value) => {
#nullable restore
#line 69 "C:\DashboardFrontEnd-Clean1\src\Core\Dashboard.UiComponents\Components\Stream\StreamConfiguration\StreamFromExcel.razor"
                   editForm = (Microsoft.AspNetCore.Components.Forms.EditForm)__value;

#line default
#line hidden
#nullable disable
                }
                );
                __builder2.CloseComponent();
                __builder2.CloseElement();
            }
            ));
            __builder.CloseComponent();
        }
        #pragma warning restore 1998
#nullable restore
#line 166 "C:\DashboardFrontEnd-Clean1\src\Core\Dashboard.UiComponents\Components\Stream\StreamConfiguration\StreamFromExcel.razor"
       
    [Parameter] public Action<DynamicStreamDto> UpdateListItem { get; set; }
    [Parameter] public RenderFragment? BackNavigation { get; set; }
    [CascadingParameter] public Func<string, string, bool, ValueTask<bool>> Confirm { get; set; }
    [CascadingParameter] public Func<UiMessageLevelEnumDto, string, string?, Task> ShowMessage { get; set; }
    [Inject] private IJSRuntime _js { get; set; } = null!;
    [Inject] private IStringLocalizer<DashboardResource> Loc { get; set; }
    [Inject] private StreamConsumer _streamConsumer { get; set; }

    private List<DdlDto> datasourses { get; set; } = null!;
    private Guid UniqeId = Guid.NewGuid();
    private InputFile inputFile { get; set; }
    private EditForm? editForm { get; set; }
    private bool FileUploaded => Model.Header.Any();
    private bool isLoading = true;
    private CreateStreamFromFileUploadDto Model = new CreateStreamFromFileUploadDto();
    private List<(ColumnTypeEnumDto, string)> ColumnTypes = EnumHelper.GetEnumList<ColumnTypeEnumDto>();
    private List<List<string>> PreviewData { get; set; } = new List<List<string>>();
    private int checkboxId = 1;

    private string ColumnTypeUndefined(ColumnTypeEnumDto ColumnType) => ColumnType == ColumnTypeEnumDto.None
            ? "invalid" : "";

    private string GetCheckboxId()
    {
        return $"checkbox_{checkboxId++}";
    }
    protected override async Task OnInitializedAsync()
    {
        await GetDatasources();
        Model = new CreateStreamFromFileUploadDto();
        PreviewData = new List<List<string>>();
        isLoading = false;
    }

    private async Task TriggerFileUplaodContext(MouseEventArgs args)
    {
        await _js.InvokeVoidAsync("triggerClickByRefrenceElement", inputFile.Element);
    }

    private async Task FileSelected(InputFileChangeEventArgs args)
    {
        var file = args.File;
        if (file != null)
        {

            ShowMessage(UiMessageLevelEnumDto.ShowInProgress, "", null);
            using (var content = new MultipartFormDataContent())
            {
                content.Add(new StreamContent(file.OpenReadStream(524288000)), "file", file.Name);
                var response = await _streamConsumer.UploadStreamFile(content);
                if (response.Success)
                {
                    Model.FileId = response.Data.FileId;
                    Model.Header = response.Data.Header;
                    PreviewData = response.Data.PreviewData;
                    ShowMessage(UiMessageLevelEnumDto.HideInProgress, "", null);

                }
                else
                {
                    ShowMessage(UiMessageLevelEnumDto.Error, response.ErrorMessage, null);
                }
                if (Model.Header.Where(x=>x.ColumnType==ColumnTypeEnumDto.None).ToList().Any())
                {
                    ShowMessage(UiMessageLevelEnumDto.Warning, Loc["Some column types couldn't be detected please choose column type"], null);
                }
            }
        }
    }

    async Task Submit()
    {
        var dataSource = datasourses?.FirstOrDefault(x => x.Name.Equals("oracle", StringComparison.OrdinalIgnoreCase));
        if (dataSource == null)
        {
            ShowMessage(UiMessageLevelEnumDto.Error, Loc["there must be an oracle data source in order to create a stream from an excel file"], null);
            return;
        }

        if (await Confirm(Loc["Create stream From Excel"], Loc["Are you sure you want to create a new stream from the excel file you uploaded?"], false))
        {
            Model.DataSourceId = dataSource.Id;
            ShowMessage(UiMessageLevelEnumDto.ShowInProgress, "", null);

            var response = await _streamConsumer.CreateStreamFromFile(Model);
            if (response.Success)
            {
                ShowMessage(UiMessageLevelEnumDto.Success, "StreamCreatedFromExcel", null);
                if (UpdateListItem != null)
                    UpdateListItem(response.Data);
            }
            else
                ShowMessage(UiMessageLevelEnumDto.Error, response.ErrorMessage, null);
        }
    }
    private async Task GetDatasources()
    {
        var response = await _streamConsumer.GetDataSources();
        if (response.Success)
        {
            datasourses = response.Data.Any() ? response.Data : null;
        }
        else
        {
            datasourses = null;
            ShowMessage(UiMessageLevelEnumDto.Error, response.ErrorMessage, null);
        }
    }

#line default
#line hidden
#nullable disable
    }
}
namespace __Blazor.Dashboard.UiComponents.Components.Stream.StreamConfiguration.StreamFromExcel
{
    #line hidden
    internal static class TypeInference
    {
        public static void CreateValidationMessage_0<TValue>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.Linq.Expressions.Expression<global::System.Func<TValue>> __arg0)
        {
        __builder.OpenComponent<global::Microsoft.AspNetCore.Components.Forms.ValidationMessage<TValue>>(seq);
        __builder.AddComponentParameter(__seq0, "For", __arg0);
        __builder.AddAttribute(__seq0 + 1, "class", "text-danger");
        __builder.CloseComponent();
        }
        public static void CreateValidationMessage_1<TValue>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.Linq.Expressions.Expression<global::System.Func<TValue>> __arg0)
        {
        __builder.OpenComponent<global::Microsoft.AspNetCore.Components.Forms.ValidationMessage<TValue>>(seq);
        __builder.AddComponentParameter(__seq0, "For", __arg0);
        __builder.AddAttribute(__seq0 + 1, "class", "text-danger");
        __builder.CloseComponent();
        }
        public static void CreateValidationMessage_2<TValue>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.Linq.Expressions.Expression<global::System.Func<TValue>> __arg0)
        {
        __builder.OpenComponent<global::Microsoft.AspNetCore.Components.Forms.ValidationMessage<TValue>>(seq);
        __builder.AddComponentParameter(__seq0, "For", __arg0);
        __builder.AddAttribute(__seq0 + 1, "class", "text-danger");
        __builder.CloseComponent();
        }
        public static void CreateValidationMessage_3<TValue>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.Linq.Expressions.Expression<global::System.Func<TValue>> __arg0)
        {
        __builder.OpenComponent<global::Microsoft.AspNetCore.Components.Forms.ValidationMessage<TValue>>(seq);
        __builder.AddComponentParameter(__seq0, "For", __arg0);
        __builder.AddAttribute(__seq0 + 1, "class", "text-danger");
        __builder.CloseComponent();
        }
        public static void CreateValidationMessage_4<TValue>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.Linq.Expressions.Expression<global::System.Func<TValue>> __arg0)
        {
        __builder.OpenComponent<global::Microsoft.AspNetCore.Components.Forms.ValidationMessage<TValue>>(seq);
        __builder.AddComponentParameter(__seq0, "For", __arg0);
        __builder.AddAttribute(__seq0 + 1, "class", "text-danger");
        __builder.CloseComponent();
        }
        public static void CreateInputSelect_5<TValue>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.String __arg0, int __seq1, global::System.String __arg1, int __seq2, TValue __arg2, int __seq3, global::Microsoft.AspNetCore.Components.EventCallback<TValue> __arg3, int __seq4, global::System.Linq.Expressions.Expression<global::System.Func<TValue>> __arg4, int __seq5, global::Microsoft.AspNetCore.Components.RenderFragment __arg5)
        {
        __builder.OpenComponent<global::Microsoft.AspNetCore.Components.Forms.InputSelect<TValue>>(seq);
        __builder.AddComponentParameter(__seq0, "title", __arg0);
        __builder.AddComponentParameter(__seq1, "class", __arg1);
        __builder.AddComponentParameter(__seq2, "Value", __arg2);
        __builder.AddComponentParameter(__seq3, "ValueChanged", __arg3);
        __builder.AddComponentParameter(__seq4, "ValueExpression", __arg4);
        __builder.AddComponentParameter(__seq5, "ChildContent", __arg5);
        __builder.CloseComponent();
        }
    }
}
#pragma warning restore 1591
