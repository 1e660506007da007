// Stand-in for the paid Syncfusion controls, which are not served here.
using System.Collections;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.DropDowns;

namespace Syncfusion.Blazor.QueryBuilder;

/// <summary>
/// A plain rule builder over the QueryBuilderColumn fields in ChildContent. It holds one root
/// group of rules; SetRules, GetGroup and Reset work on it, GetSqlFromRules makes its SQL WHERE
/// text, and every edit by the user raises the Changed of the QueryBuilderEvents tag.
/// </summary>
public class SfQueryBuilder<TItem> : ComponentBase, IQueryBuilderHost
{
    /// <summary>
    /// Draws native selects, inputs and buttons; unlike the real control it takes no DataSource, so
    /// fields come only from the QueryBuilderColumn tags in ChildContent.
    /// </summary>
    [Parameter] public RenderFragment ChildContent { get; set; }

    internal EventCallback<ChangeEventArgs> ChangedEvent { get; set; }

    private static readonly string[] NoValueOperators = { "isnull", "isnotnull", "isempty", "isnotempty" };
    private static readonly string[] RangeOperators = { "between", "notbetween" };

    private readonly List<QueryBuilderColumn> columns = new();
    private readonly Dictionary<RuleModel, string> fieldFilters = new(ReferenceEqualityComparer.Instance);
    private bool allowFiltering;
    private FilterType filterType;
    private RuleModel root = NewGroup();

    private static RuleModel NewGroup()
    {
        return new RuleModel { Condition = "and", Rules = new List<RuleModel>() };
    }

    /// <summary>
    /// Empties the builder: no rules, condition "and", not negated.
    /// </summary>
    public void Reset()
    {
        root = NewGroup();
        fieldFilters.Clear();
        StateHasChanged();
    }

    public void SetRules(List<RuleModel> rules, string condition, bool not)
    {
        root = new RuleModel { Condition = string.IsNullOrEmpty(condition) ? "and" : condition, Not = not, Rules = rules ?? new List<RuleModel>() };
        fieldFilters.Clear();
        StateHasChanged();
    }

    public RuleModel GetGroup()
    {
        return root;
    }

    public string GetSqlFromRules()
    {
        return RuleSql.Group(root, field => columns.FirstOrDefault(x => x.Field == field)?.Type, true);
    }

    void IQueryBuilderHost.ColumnChanged(QueryBuilderColumn column, bool present)
    {
        if (!present)
        {
            columns.Remove(column);
        }
        else if (!columns.Contains(column))
        {
            columns.Add(column);
        }
        StateHasChanged();
    }

    void IQueryBuilderHost.FieldSettingsChanged(bool allow, FilterType type)
    {
        if (allowFiltering != allow || filterType != type)
        {
            allowFiltering = allow;
            filterType = type;
            StateHasChanged();
        }
    }

    private Task Changed()
    {
        return ChangedEvent.InvokeAsync(new ChangeEventArgs());
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<CascadingValue<SfQueryBuilder<TItem>>>(0);
        builder.AddComponentParameter(1, "Value", this);
        builder.AddComponentParameter(2, "IsFixed", true);
        builder.AddComponentParameter(3, "ChildContent", ChildContent);
        builder.CloseComponent();

        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "class", "e-query-builder");
        BuildGroup(builder, root, null);
        builder.CloseElement();
    }

    private void BuildGroup(RenderTreeBuilder builder, RuleModel group, RuleModel parent)
    {
        builder.OpenRegion(10);
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "e-group-container");
        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "e-group-header");
        builder.OpenElement(4, "select");
        builder.AddAttribute(5, "onchange", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, args => { group.Condition = args.Value?.ToString(); return Changed(); }));
        builder.OpenElement(6, "option");
        builder.AddAttribute(7, "value", "and");
        builder.AddAttribute(8, "selected", !string.Equals(group.Condition, "or", StringComparison.OrdinalIgnoreCase));
        builder.AddContent(9, "AND");
        builder.CloseElement();
        builder.OpenElement(10, "option");
        builder.AddAttribute(11, "value", "or");
        builder.AddAttribute(12, "selected", string.Equals(group.Condition, "or", StringComparison.OrdinalIgnoreCase));
        builder.AddContent(13, "OR");
        builder.CloseElement();
        builder.CloseElement();
        builder.OpenElement(14, "label");
        builder.OpenElement(15, "input");
        builder.AddAttribute(16, "type", "checkbox");
        builder.AddAttribute(17, "checked", group.Not);
        builder.AddAttribute(18, "onchange", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, args => { group.Not = args.Value is true; return Changed(); }));
        builder.CloseElement();
        builder.AddContent(19, " NOT");
        builder.CloseElement();
        AddButton(builder, 20, "e-add-rule", "+ Rule", () => group.Rules.Add(new RuleModel()));
        AddButton(builder, 21, "e-add-group", "+ Group", () => group.Rules.Add(NewGroup()));
        if (parent != null)
        {
            AddButton(builder, 22, "e-remove-group", "×", () => parent.Rules.Remove(group));
        }
        builder.CloseElement();
        builder.OpenElement(23, "div");
        builder.AddAttribute(24, "class", "e-rule-list");
        group.Rules ??= new List<RuleModel>();
        foreach (RuleModel child in group.Rules.ToList())
        {
            if (child.Rules != null)
            {
                BuildGroup(builder, child, group);
            }
            else
            {
                BuildRule(builder, child, group);
            }
        }
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseRegion();
    }

    private void BuildRule(RenderTreeBuilder builder, RuleModel rule, RuleModel group)
    {
        QueryBuilderColumn column = columns.FirstOrDefault(x => x.Field == rule.Field);
        builder.OpenRegion(11);
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "e-rule-container");

        string filter = fieldFilters.GetValueOrDefault(rule, "");
        if (allowFiltering)
        {
            builder.OpenElement(2, "input");
            builder.AddAttribute(3, "type", "search");
            builder.AddAttribute(4, "class", "e-field-filter");
            builder.AddAttribute(5, "value", filter);
            builder.AddAttribute(6, "oninput", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, args => { fieldFilters[rule] = args.Value?.ToString() ?? ""; }));
            builder.CloseElement();
        }
        builder.OpenElement(7, "select");
        builder.AddAttribute(8, "class", "e-rule-field");
        builder.AddAttribute(9, "onchange", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, args => FieldChosen(rule, args.Value?.ToString())));
        builder.OpenElement(10, "option");
        builder.AddAttribute(11, "value", "");
        builder.AddAttribute(12, "hidden", true);
        builder.AddAttribute(13, "selected", column == null);
        builder.AddContent(14, "Select a field");
        builder.CloseElement();
        foreach (QueryBuilderColumn option in columns)
        {
            string label = option.Label ?? option.Field;
            if (option != column && filter.Length > 0 && !label.Contains(filter, StringComparison.CurrentCultureIgnoreCase))
            {
                continue;
            }
            builder.OpenElement(15, "option");
            builder.AddAttribute(16, "value", option.Field);
            builder.AddAttribute(17, "selected", option == column);
            builder.AddContent(18, label);
            builder.CloseElement();
        }
        builder.CloseElement();

        if (column != null)
        {
            builder.OpenElement(19, "select");
            builder.AddAttribute(20, "class", "e-rule-operator");
            builder.AddAttribute(21, "onchange", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, args => OperatorChosen(rule, args.Value?.ToString())));
            // A column with no Operators list offers no operators here, and FieldChosen then
            // leaves Operator null; the real control falls back to default operators for the
            // column type.
            foreach (OperatorsModel op in column.Operators ?? new List<OperatorsModel>())
            {
                builder.OpenElement(22, "option");
                builder.AddAttribute(23, "value", op.Value);
                builder.AddAttribute(24, "selected", op.Value == rule.Operator);
                builder.AddContent(25, op.Text);
                builder.CloseElement();
            }
            builder.CloseElement();

            string op_ = rule.Operator?.ToLowerInvariant();
            if (RangeOperators.Contains(op_))
            {
                BuildValueInput(builder, 26, rule, column, 0);
                builder.AddContent(27, " and ");
                BuildValueInput(builder, 28, rule, column, 1);
            }
            else if (!NoValueOperators.Contains(op_))
            {
                BuildValueInput(builder, 29, rule, column, -1);
            }
        }
        AddButton(builder, 30, "e-remove-rule", "×", () => group.Rules.Remove(rule));
        builder.CloseElement();
        builder.CloseRegion();
    }

    /// <summary>
    /// index -1 edits Value itself; 0 and 1 edit the bounds of a between rule.
    /// </summary>
    private void BuildValueInput(RenderTreeBuilder builder, int sequence, RuleModel rule, QueryBuilderColumn column, int index)
    {
        object value = index < 0 ? rule.Value : Bounds(rule)[index];
        string text = value == null ? "" : RuleSql.Text(value, column.Type);
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "input");
        builder.AddAttribute(1, "class", "e-rule-value");
        builder.AddAttribute(2, "type", column.Type switch { ColumnType.Number => "number", ColumnType.Date => "date", _ => "text" });
        builder.AddAttribute(3, "value", text);
        if (column.Type == ColumnType.Date && !string.IsNullOrEmpty(column.Format) && DateTime.TryParse(text, out DateTime date))
        {
            // Format only fills the tooltip; the native date input shows the date in the browser's
            // own form, while the real control's date picker shows it in Format.
            builder.AddAttribute(4, "title", date.ToString(column.Format));
        }
        builder.AddAttribute(5, "onchange", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, args =>
        {
            string entered = args.Value?.ToString();
            if (index < 0)
            {
                rule.Value = entered;
            }
            else
            {
                List<object> bounds = Bounds(rule);
                bounds[index] = entered;
                rule.Value = bounds;
            }
            return Changed();
        }));
        builder.CloseElement();
        builder.CloseRegion();
    }

    private static List<object> Bounds(RuleModel rule)
    {
        List<object> bounds = rule.Value is IList list ? list.Cast<object>().ToList() : new List<object>();
        while (bounds.Count < 2)
        {
            bounds.Add(null);
        }
        return bounds;
    }

    private Task FieldChosen(RuleModel rule, string field)
    {
        QueryBuilderColumn column = columns.FirstOrDefault(x => x.Field == field);
        rule.Field = field;
        rule.Label = column?.Label;
        rule.Type = column?.Type.ToString().ToLowerInvariant();
        rule.Operator = column?.Operators?.FirstOrDefault()?.Value;
        rule.Value = null;
        return Changed();
    }

    private Task OperatorChosen(RuleModel rule, string op)
    {
        rule.Operator = op;
        string lower = op?.ToLowerInvariant();
        if (NoValueOperators.Contains(lower))
        {
            rule.Value = null;
        }
        else if (RangeOperators.Contains(lower))
        {
            rule.Value = Bounds(rule);
        }
        else if (rule.Value is IList list)
        {
            rule.Value = list.Cast<object>().FirstOrDefault();
        }
        return Changed();
    }

    private void AddButton(RenderTreeBuilder builder, int sequence, string cssClass, string text, Action action)
    {
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "button");
        builder.AddAttribute(1, "type", "button");
        builder.AddAttribute(2, "class", cssClass);
        builder.AddAttribute(3, "onclick", EventCallback.Factory.Create(this, () => { action(); return Changed(); }));
        builder.AddContent(4, text);
        builder.CloseElement();
        builder.CloseRegion();
    }
}
