// Stand-in for the paid Syncfusion controls, which are not served here.
namespace Syncfusion.Blazor.QueryBuilder;

/// <summary>
/// A group (Rules set, joined by Condition "and"/"or", negated by Not) or a single rule
/// (Field, Operator, Value; Label and Type copied from the column). Between operators hold
/// their two bounds as a list in Value.
/// </summary>
public class RuleModel
{
    public string Condition { get; set; }
    public bool Not { get; set; }
    public List<RuleModel> Rules { get; set; }
    public string Field { get; set; }
    public string Label { get; set; }
    public string Type { get; set; }
    public string Operator { get; set; }
    public object Value { get; set; }
}

public class OperatorsModel
{
    public string Text { get; set; }
    public string Value { get; set; }
}

public enum ColumnType
{
    String,
    Number,
    Date
}

/// <summary>
/// Raised after every edit the user makes to the rules.
/// </summary>
public class ChangeEventArgs
{
}
