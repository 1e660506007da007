/*
 * Wraps a Syncfusion query builder over a list of table columns, behind a loader that shows until
 * Columns arrives, and keeps the builder in step with a filter held as JSON. OnParametersSet
 * compares incoming JSON in BindFilterJson with the builder's current group. When the two differ,
 * OnAfterRenderAsync applies the rules once the builder reference exists. Each edit in the builder
 * runs QueryChanged, which stores the generated SQL, re-serializes the group to JSON, pushes the
 * JSON back through the two-way binding callback and hands the SQL to FilterQueryChanged.
 */
using Dashboard.Dto.Enums;
using Dashboard.UiComponents.Components.BaseComponents;
using Dashboard.UiComponents.Components.Loader;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Newtonsoft.Json;
using Syncfusion.Blazor.QueryBuilder;
using System.Text.RegularExpressions;

namespace Dashboard.UiComponents.Components.Stream.StreamAnalysis;
public class StreamAnalysisFilter : ComponentBase
{
    /// <summary>
    /// Captured during rendering, so it is null until the first render completes; GetFilterJson and
    /// QueryChanged assume it is set.
    /// </summary>
    private SfQueryBuilder<Dashboard.Dto.DynamicStream.TableColumnsDto>? QueryBuilder;
    /// <summary>
    /// Set in OnParametersSet when new JSON must be applied and cleared in OnAfterRenderAsync after
    /// SetRules runs, so each change is applied once.
    /// </summary>
    private bool ShouldQueryRerender;

    [Parameter] public List<Dashboard.Dto.DynamicStream.TableColumnsDto>? Columns { get; set; }
    [Parameter] public string? BindFilterJson { get; set; }
    [Parameter] public EventCallback<string?> BindFilterJsonChanged { get; set; }
    [Parameter] public Action<string?>? FilterQueryChanged { get; set; }
    /// <summary>
    /// Last SQL text from the builder, written only by QueryChanged and read by IsQueryValid.
    /// </summary>
    public string? BindFilterQuery { get; set; }
    public bool IsQueryValid
    {
        get
        {
            if (string.IsNullOrEmpty(BindFilterQuery))
            {
                return true;
            }

            // Rejects SQL that holds a quoted value with only whitespace inside, or two percent
            // signs with only whitespace between, so text containing '' or %% is invalid; a null
            // or empty query counts as valid.
            return !Regex.IsMatch(BindFilterQuery, "('\\s*')|(%\\s*%)");
        }
    }

    [Inject] private IStringLocalizer<Dashboard.Dto.Localization.DashboardResource> Loc { get; set; } = default!;
    [Inject] private IJSRuntime _js { get; set; } = default!;

    /// <summary>
    /// Operator choices handed to every text column, with one list instance shared by all of them;
    /// Value is the operator key the query builder works with and Text is the label shown.
    /// </summary>
    private List<OperatorsModel> StringOperation = new()
    {
        new OperatorsModel { Text = "Contains", Value = "contains"},
        new OperatorsModel { Text = "Starts with", Value = "startswith" },
        new OperatorsModel { Text = "Ends with", Value = "endswith"},
        new OperatorsModel { Text = "Equal", Value = "equal" },
        new OperatorsModel { Text = "Not equal", Value = "notequal" },
        new OperatorsModel { Text = "Is null", Value = "isnull" },
        new OperatorsModel { Text = "Is not null", Value = "isnotnull" },
        new OperatorsModel { Text = "Is empty", Value = "isempty" },
        new OperatorsModel { Text = "Is not empty", Value = "isnotempty" },
    };

    /// <summary>
    /// Number and date columns get separate lists with the same eight operators, including between
    /// and not between.
    /// </summary>
    private List<OperatorsModel> NumberOperation = new()
    {
        new OperatorsModel { Text = "Equal", Value = "equal" },
        new OperatorsModel { Text = "Not equal", Value = "notequal" },
        new OperatorsModel { Text = "Greater than", Value = "greaterthan" },
        new OperatorsModel { Text = "Greater than or equal", Value = "greaterthanorequal" },
        new OperatorsModel { Text = "Less than", Value = "lessthan" },
        new OperatorsModel { Text = "Less than or equal", Value = "lessthanorequal" },
        new OperatorsModel { Text = "Between", Value = "between" },
        new OperatorsModel { Text = "Not between", Value = "notbetween" },
    };

    private List<OperatorsModel> DateOperation = new()
    {
        new OperatorsModel { Text = "Equal", Value = "equal" },
        new OperatorsModel { Text = "Not equal", Value = "notequal" },
        new OperatorsModel { Text = "Greater than", Value = "greaterthan" },
        new OperatorsModel { Text = "Greater than or equal", Value = "greaterthanorequal" },
        new OperatorsModel { Text = "Less than", Value = "lessthan" },
        new OperatorsModel { Text = "Less than or equal", Value = "lessthanorequal" },
        new OperatorsModel { Text = "Between", Value = "between" },
        new OperatorsModel { Text = "Not between", Value = "notbetween" },
    };

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Removes the query builder's default border.
        builder.AddMarkupContent(0, "<style>\n    .e-query-builder {\n        border: none;\n    }\n</style>\n");
        builder.OpenComponent<LoaderBaseComponent>(1);
        // The loader shows only while Columns is null; an empty list still shows the builder, with
        // no columns.
        builder.AddComponentParameter(2, "IsLoading", Columns == null);
        builder.AddComponentParameter(3, "LoaderType", LoaderTypeEnum.AdvancedFilter);
        builder.AddAttribute(4, "ChildContent", (RenderFragment)BuildQueryBuilder);
        builder.CloseComponent();
    }

    private void BuildQueryBuilder(RenderTreeBuilder builder)
    {
        builder.OpenComponent<SfQueryBuilder<Dashboard.Dto.DynamicStream.TableColumnsDto>>(5);
        builder.AddAttribute(6, "ChildContent", (RenderFragment)(content =>
        {
            content.OpenComponent<QueryBuilderField>(7);
            content.AddComponentParameter(8, "AllowFiltering", true);
            content.AddComponentParameter(9, "FilterType", Syncfusion.Blazor.DropDowns.FilterType.Contains);
            content.CloseComponent();

            content.OpenComponent<QueryBuilderEvents<Dashboard.Dto.DynamicStream.TableColumnsDto>>(11);
            // Every rule change in the builder calls QueryChanged, which keeps the bound JSON and
            // SQL in step.
            content.AddComponentParameter(12, "Changed", EventCallback.Factory.Create<Syncfusion.Blazor.QueryBuilder.ChangeEventArgs>(this, QueryChanged));
            content.CloseComponent();

            content.OpenComponent<QueryBuilderColumns>(14);
            content.AddAttribute(15, "ChildContent", (RenderFragment)(columns =>
            {
                // Columns are listed in order of name, and a null Columns gives no columns rather
                // than failing.
                List<Dashboard.Dto.DynamicStream.TableColumnsDto> orderedColumns = Columns?.OrderBy(x => x.ColumnName).ToList() ?? new List<Dashboard.Dto.DynamicStream.TableColumnsDto>();
                foreach (Dashboard.Dto.DynamicStream.TableColumnsDto column in orderedColumns)
                {
                    columns.OpenComponent<QueryBuilderColumn>(16);
                    // Operators, display format and rule type all come from ColumnType, and the
                    // column name serves as both the field key in rules and the label; a type
                    // other than Text, Number or Date throws during rendering.
                    columns.AddComponentParameter(17, "Operators", GetOperators(column.ColumnType));
                    columns.AddComponentParameter(18, "Field", column.ColumnName);
                    columns.AddComponentParameter(19, "Label", column.ColumnName);
                    columns.AddComponentParameter(20, "Format", GetFormat(column.ColumnType));
                    columns.AddComponentParameter(21, "Type", GetQueryRuleType(column.ColumnType));
                    columns.CloseComponent();
                }
            }));
            content.CloseComponent();
        }));
        // The reference exists only after the first render. Until then OnParametersSet cannot
        // compare the JSON with the builder's, and leaves the rules to OnAfterRenderAsync.
        builder.AddComponentReferenceCapture(22, value => QueryBuilder = (SfQueryBuilder<Dashboard.Dto.DynamicStream.TableColumnsDto>)value);
        builder.CloseComponent();
    }

    protected override void OnParametersSet()
    {
        // Null JSON leaves the builder untouched. When the builder exists and already produces the
        // same JSON, the value is its own change returned through the binding and is not applied
        // again; the check is plain string equality.
        if (BindFilterJson == null || (QueryBuilder is not null && BindFilterJson == GetFilterJson()))
        {
            return;
        }

        // JSON that deserializes to null, such as the literal null, clears the builder instead of
        // applying rules.
        RuleModel? ruleModel = JsonConvert.DeserializeObject<RuleModel>(BindFilterJson);
        if (ruleModel == null)
        {
            QueryBuilder?.Reset();
            return;
        }

        // Rules are not applied while no columns are known; a later parameter pass that brings
        // columns can apply them.
        if (Columns is null || Columns.Count == 0)
        {
            return;
        }

        // SetRules is deferred to OnAfterRenderAsync, after the render requested below, which
        // also captures the builder on a first load.
        ShouldQueryRerender = true;

        StateHasChanged();
    }

    protected async override Task OnAfterRenderAsync(bool firstRender)
    {
        // Calls a page script by name after every render, including renders that change nothing in
        // the builder.
        await _js.InvokeVoidAsync("AddButtonTypeAttributeToSfQueryBuilder");

        if (ShouldQueryRerender && QueryBuilder is not null)
        {
            // The JSON is read again here rather than kept from OnParametersSet, so the latest
            // bound value is the one applied.
            RuleModel? ruleModel = JsonConvert.DeserializeObject<RuleModel>(BindFilterJson!);
            QueryBuilder!.SetRules(ruleModel!.Rules, ruleModel.Condition, ruleModel.Not);

            // Cleared before StateHasChanged so the render it triggers does not apply the same
            // rules again.
            ShouldQueryRerender = false;

            StateHasChanged();
        }
    }

    public string? GetFilterJson()
    {
        // Requires a captured builder. A group with no rule list gives null instead of JSON;
        // otherwise the whole group, with its condition and negation, is serialized with
        // Newtonsoft.Json.
        RuleModel? rule = QueryBuilder!.GetGroup();
        if (rule.Rules is null)
        {
            return null;
        }

        return JsonConvert.SerializeObject(rule);
    }

    private async Task QueryChanged()
    {
        // BindFilterJson is updated locally before the callback. When the parent passes it back,
        // OnParametersSet finds it equal to the builder's JSON and skips it.
        BindFilterQuery = QueryBuilder!.GetSqlFromRules();
        BindFilterJson = GetFilterJson();

        await BindFilterJsonChanged.InvokeAsync(BindFilterJson);
        FilterQueryChanged!(BindFilterQuery);
    }

    private List<OperatorsModel> GetOperators(ColumnTypeEnumDto type)
    {
        return type switch
        {
            ColumnTypeEnumDto.Text => StringOperation,
            ColumnTypeEnumDto.Number => NumberOperation,
            ColumnTypeEnumDto.Date => DateOperation,
            _ => throw new NotImplementedException("not implemented data type"),
        };
    }

    private ColumnType GetQueryRuleType(ColumnTypeEnumDto type)
    {
        return type switch
        {
            ColumnTypeEnumDto.Number => ColumnType.Number,
            ColumnTypeEnumDto.Date => ColumnType.Date,
            ColumnTypeEnumDto.Text => ColumnType.String,
            _ => throw new NotImplementedException("not implemented data type"),
        };
    }

    private string GetFormat(ColumnTypeEnumDto ColumnType)
    {
        // Only date columns get a display pattern; other types get an empty format string.
        return ColumnType == ColumnTypeEnumDto.Date
            ? "dd-MMM-yyyy"
            : "";
    }
}
