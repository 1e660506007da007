// Stand-in for the paid Syncfusion controls, which are not served here.
using System.Collections;
using System.Globalization;

namespace Syncfusion.Blazor.QueryBuilder;

/// <summary>
/// Makes the SQL WHERE text of a group of rules. Strings and dates are quoted with '' doubled,
/// numbers are written as numbers; "isempty"/"isnotempty" become IS EMPTY / IS NOT EMPTY,
/// which the chart query rewrites for its database.
/// </summary>
internal static class RuleSql
{
    public static string Group(RuleModel group, Func<string, ColumnType?> columnType, bool top)
    {
        List<string> parts = (group.Rules ?? new List<RuleModel>())
            .Select(rule => rule.Rules != null ? Group(rule, columnType, false) : Rule(rule, columnType))
            .Where(part => !string.IsNullOrEmpty(part))
            .ToList();
        if (parts.Count == 0)
        {
            return "";
        }
        string joiner = string.Equals(group.Condition, "or", StringComparison.OrdinalIgnoreCase) ? " OR " : " AND ";
        string joined = string.Join(joiner, parts);
        if (group.Not)
        {
            return $"NOT ({joined})";
        }
        return top || parts.Count == 1 ? joined : $"({joined})";
    }

    private static string Rule(RuleModel rule, Func<string, ColumnType?> columnType)
    {
        if (string.IsNullOrEmpty(rule.Field) || string.IsNullOrEmpty(rule.Operator))
        {
            return "";
        }
        ColumnType type = columnType(rule.Field) ?? TypeFromName(rule.Type);
        string field = rule.Field;
        string value = Literal(rule.Value, type);
        switch (rule.Operator.ToLowerInvariant())
        {
            case "equal": return $"{field} = {value}";
            case "notequal": return $"{field} <> {value}";
            case "greaterthan": return $"{field} > {value}";
            case "greaterthanorequal": return $"{field} >= {value}";
            case "lessthan": return $"{field} < {value}";
            case "lessthanorequal": return $"{field} <= {value}";
            case "contains": return $"{field} LIKE {Quote("%" + Text(rule.Value, type) + "%")}";
            case "startswith": return $"{field} LIKE {Quote(Text(rule.Value, type) + "%")}";
            case "endswith": return $"{field} LIKE {Quote("%" + Text(rule.Value, type))}";
            case "between": return $"{field} BETWEEN {Bound(rule.Value, 0, type)} AND {Bound(rule.Value, 1, type)}";
            case "notbetween": return $"{field} NOT BETWEEN {Bound(rule.Value, 0, type)} AND {Bound(rule.Value, 1, type)}";
            case "isnull": return $"{field} IS NULL";
            case "isnotnull": return $"{field} IS NOT NULL";
            case "isempty": return $"{field} IS EMPTY";
            case "isnotempty": return $"{field} IS NOT EMPTY";
            default: return "";
        }
    }

    public static ColumnType TypeFromName(string name)
    {
        return Enum.TryParse(name, true, out ColumnType type) ? type : ColumnType.String;
    }

    private static string Bound(object value, int index, ColumnType type)
    {
        List<object> bounds = value is IList list ? list.Cast<object>().ToList() : new List<object> { value };
        return Literal(index < bounds.Count ? bounds[index] : null, type);
    }

    private static string Literal(object value, ColumnType type)
    {
        string text = Text(value, type);
        if (type == ColumnType.Number && decimal.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out decimal number))
        {
            return number.ToString(CultureInfo.InvariantCulture);
        }
        return Quote(text);
    }

    /// <summary>
    /// The value as text; dates as yyyy-MM-dd (with the time when it has one). A between rule's
    /// bounds are a list (IList, as a JSON array also is once read back).
    /// </summary>
    public static string Text(object value, ColumnType type)
    {
        string text = value is IFormattable formattable
            ? formattable.ToString(null, CultureInfo.InvariantCulture)
            : value?.ToString() ?? "";
        if (type == ColumnType.Date && DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime date))
        {
            return date.TimeOfDay == TimeSpan.Zero ? date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) : date.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }
        return text;
    }

    private static string Quote(string text)
    {
        return "'" + text.Replace("'", "''") + "'";
    }
}
