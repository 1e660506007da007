// Stand-in for the paid Syncfusion controls, which are not served here.
using Microsoft.AspNetCore.Components;

namespace Syncfusion.Blazor.QueryBuilder;

/// <summary>
/// Holds the QueryBuilderColumn tags; it renders nothing of its own.
/// </summary>
public class QueryBuilderColumns : ComponentBase
{
    [Parameter] public RenderFragment ChildContent { get; set; }

    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder)
    {
        builder.AddContent(0, ChildContent);
    }
}

/// <summary>
/// One field the rules can test: its name, label, type, the operators offered and, for dates,
/// the display format.
/// </summary>
public class QueryBuilderColumn : ComponentBase, IDisposable
{
    [Parameter] public List<OperatorsModel> Operators { get; set; }
    [Parameter] public string Field { get; set; }
    [Parameter] public string Label { get; set; }
    [Parameter] public string Format { get; set; }
    [Parameter] public ColumnType Type { get; set; }

    [CascadingParameter] private IQueryBuilderHost Host { get; set; }

    private (List<OperatorsModel>, string, string, string, ColumnType) shown;

    protected override void OnParametersSet()
    {
        var now = (Operators, Field, Label, Format, Type);
        if (!now.Equals(shown))
        {
            shown = now;
            Host?.ColumnChanged(this, true);
        }
    }

    public void Dispose()
    {
        Host?.ColumnChanged(this, false);
    }
}

/// <summary>
/// The field picker: AllowFiltering adds a box whose text narrows the field list.
/// </summary>
public class QueryBuilderField : ComponentBase
{
    [Parameter] public bool AllowFiltering { get; set; }
    [Parameter] public Syncfusion.Blazor.DropDowns.FilterType FilterType { get; set; }

    [CascadingParameter] private IQueryBuilderHost Host { get; set; }

    protected override void OnParametersSet()
    {
        Host?.FieldSettingsChanged(AllowFiltering, FilterType);
    }
}

/// <summary>
/// Changed is raised after every edit the user makes to the rules.
/// </summary>
public class QueryBuilderEvents<TItem> : ComponentBase
{
    [Parameter] public EventCallback<ChangeEventArgs> Changed { get; set; }

    [CascadingParameter] private SfQueryBuilder<TItem> Parent { get; set; }

    protected override void OnParametersSet()
    {
        if (Parent != null)
        {
            Parent.ChangedEvent = Changed;
        }
    }
}

internal interface IQueryBuilderHost
{
    void ColumnChanged(QueryBuilderColumn column, bool present);
    void FieldSettingsChanged(bool allowFiltering, Syncfusion.Blazor.DropDowns.FilterType filterType);
}
