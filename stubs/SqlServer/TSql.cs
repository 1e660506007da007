// A stand-in for SQL Server for this project's tests and local runs, not SQL Server.
// Turns the T-SQL that this project's own code emits into SQLite, and registers the few
// functions that a text rewrite cannot express. Nothing beyond what the project's SQL uses.
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn;

public sealed class TSqlException(string message) : Exception(message);

public static class TSql
{
    const RegexOptions I = RegexOptions.IgnoreCase | RegexOptions.Singleline;
    static readonly Regex Literal = new("\u0001(\\d+)\u0002");
    static readonly Regex SetOption = new(@"\bSET\s+(\w+)\s+(ON|OFF)\b", I);
    static readonly Regex Top = new(@"\bSELECT\s+TOP\s*(\(\s*(\d+)\s*\)|(\d+))", I);
    static readonly Regex OffsetFetch = new(@"\bOFFSET\s+(\d+)\s+ROWS?(\s+FETCH\s+(NEXT|FIRST)\s+(\d+)\s+ROWS?\s+ONLY)?", I);
    static readonly Regex DatePartFn = new(@"\b(DATEPART|DATEDIFF|DATEADD)\s*\(\s*(\w+)\s*,", I);
    static readonly Regex ConvertFn = new(@"\bCONVERT\s*\(\s*(date|datetime2?|smalldatetime)\s*(\(\s*\d+\s*\))?\s*,", I);
    static readonly Regex CastFn = new(@"\bCAST\s*\(", I);
    static readonly Regex CastToDate = new(@"^(.*)\s+AS\s+(date|datetime2?|smalldatetime)\s*$", I);
    static readonly Regex Bracketed = new(@"\[([^\]]*)\]");
    static readonly Regex MaxLength = new(@"\(\s*max\s*\)", I);
    static readonly Regex Compound = new(@"\G(UNION|EXCEPT|INTERSECT)\b", I);
    static readonly Regex Parens = new(@"\([^()]*\)");
    static readonly Regex IsoDate = new(@"^\d{4}-\d{2}-\d{2}([ T]\d{2}:\d{2}(:\d{2}(\.\d+)?)?)?$");

    /// <summary>A batch split into statements; a SET option statement comes as (option, on, null).</summary>
    public static List<(string Option, bool On, string Sql)> Split(string batch)
    {
        var (masked, literals) = Mask(batch);
        var result = new List<(string, bool, string)>();
        int pos = 0;
        void AddSql(string text)
        {
            foreach (var part in text.Split(';'))
                if (part.Trim().Length > 0) result.Add((null, false, Unmask(Rewrite(part), literals)));
        }
        foreach (Match m in SetOption.Matches(masked))
        {
            AddSql(masked[pos..m.Index]);
            result.Add((m.Groups[1].Value.ToUpperInvariant(), m.Groups[2].Value.Equals("ON", StringComparison.OrdinalIgnoreCase), null));
            pos = m.Index + m.Length;
        }
        AddSql(masked[pos..]);
        return result;
    }

    // String literals become \u0001n\u0002 so that rewrites never touch them; N'..' loses its N.
    static (string, List<string>) Mask(string s)
    {
        var literals = new List<string>();
        var sb = new StringBuilder();
        for (int i = 0; i < s.Length; i++)
        {
            char c = s[i];
            if (c is 'N' or 'n' && i + 1 < s.Length && s[i + 1] == '\'' && (i == 0 || !IsWord(s[i - 1]))) continue;
            if (c != '\'') { sb.Append(c); continue; }
            int j = i + 1;
            while (j < s.Length && (s[j] != '\'' || (j + 1 < s.Length && s[j + 1] == '\'' && ++j > 0))) j++;
            literals.Add(s[i..Math.Min(j + 1, s.Length)]);
            sb.Append('\u0001').Append(literals.Count - 1).Append('\u0002');
            i = j;
        }
        return (sb.ToString(), literals);
    }

    static string Unmask(string s, List<string> literals) => Literal.Replace(s, m => literals[int.Parse(m.Groups[1].Value)]);

    static bool IsWord(char c) => char.IsLetterOrDigit(c) || c is '_' or '@' or '#' or '$';

    static string Rewrite(string s)
    {
        s = Bracketed.Replace(s, m => "\"" + m.Groups[1].Value.Replace("\"", "\"\"") + "\"");
        s = MaxLength.Replace(s, "");
        s = DatePartFn.Replace(s, m => $"{m.Groups[1].Value}('{m.Groups[2].Value.ToLowerInvariant()}',");
        s = ConvertFn.Replace(s, m => $"tsql_convert('{m.Groups[1].Value.ToLowerInvariant()}',");
        foreach (Match m in CastFn.Matches(s).Reverse())
        {
            int open = m.Index + m.Length - 1, close = ScopeEnd(s, open + 1, false);
            var inner = CastToDate.Match(s[(open + 1)..close]);
            if (close < s.Length && inner.Success)
                s = s[..m.Index] + $"tsql_convert('{inner.Groups[2].Value.ToLowerInvariant()}', {inner.Groups[1].Value})" + s[(close + 1)..];
        }
        for (Match m; (m = OffsetFetch.Match(s)).Success;)
        {
            int start = ScopeStart(s, m.Index);
            string scope = s[start..m.Index];
            while (Parens.IsMatch(scope)) scope = Parens.Replace(scope, "");
            if (!Regex.IsMatch(scope, @"\bORDER\s+BY\b", I))
                throw new TSqlException("OFFSET ... FETCH needs an ORDER BY in the same query (SQL Server rejects it without one).");
            string limit = m.Groups[2].Success ? m.Groups[4].Value : "-1";
            s = s[..m.Index] + $"LIMIT {limit} OFFSET {m.Groups[1].Value}" + s[(m.Index + m.Length)..];
        }
        for (Match m; (m = Top.Match(s)).Success;)
        {
            string n = m.Groups[2].Success ? m.Groups[2].Value : m.Groups[3].Value;
            int bodyStart = m.Index + m.Length, end = ScopeEnd(s, bodyStart, true);
            bool inCompound = end < s.Length && s[end] != ')' ||
                              Regex.IsMatch(s[..m.Index], @"\b(UNION(\s+ALL)?|EXCEPT|INTERSECT)\s*$", I);
            string body = s[bodyStart..end].TrimEnd(), level = body;
            while (Parens.IsMatch(level)) level = Parens.Replace(level, "");
            if (Regex.IsMatch(level, @"\bLIMIT\b", I)) throw new TSqlException("A TOP can not be used in the same query or sub-query as a OFFSET.");
            s = s[..m.Index] + (inCompound ? $"SELECT * FROM (SELECT {body} LIMIT {n}) " : $"SELECT {body} LIMIT {n} ") + s[end..];
        }
        return s;
    }

    // Index of the ')' closing the scope that holds `from` (or the end), or of a UNION/EXCEPT/INTERSECT at its level.
    static int ScopeEnd(string s, int from, bool stopAtCompound)
    {
        for (int i = from, depth = 0; i < s.Length; i++)
        {
            if (s[i] == '(') depth++;
            else if (s[i] == ')' && depth-- == 0) return i;
            else if (stopAtCompound && depth == 0 && (i == 0 || !IsWord(s[i - 1])) && Compound.IsMatch(s, i)) return i;
        }
        return s.Length;
    }

    static int ScopeStart(string s, int from)
    {
        for (int i = from - 1, depth = 0; i >= 0; i--)
        {
            if (s[i] == ')') depth++;
            else if (s[i] == '(' && depth-- == 0) return i + 1;
        }
        return 0;
    }

    // ---- functions registered on each SQLite connection ----

    public static void Register(SqliteConnection c)
    {
        c.CreateFunction("datepart", (string part, object d) => Date(d) is DateTime t ? DatePart(part, t) : (long?)null);
        c.CreateFunction("datediff", (string part, object a, object b) =>
            Date(a) is DateTime x && Date(b) is DateTime y ? DateDiff(part, x, y) : (long?)null);
        c.CreateFunction("dateadd", (string part, long n, object d) => Date(d) is DateTime t ? Text(DateAdd(part, n, t)) : null);
        c.CreateFunction("tsql_convert", (string type, object v) => Convert(type, v));
        // The style argument is accepted and ignored, so a string is read the same way under any
        // style. SQL Server's CONVERT uses the style to choose the date format it reads or writes.
        c.CreateFunction("tsql_convert", (string type, object v, long style) => Convert(type, v));
        c.CreateFunction("format", (object v, string fmt) => v switch
        {
            long l => l.ToString(fmt, CultureInfo.InvariantCulture),
            double d => d.ToString(fmt, CultureInfo.InvariantCulture),
            string s when Date(s) is DateTime t => t.ToString(fmt, CultureInfo.InvariantCulture),
            _ => null
        });
        // SQL Server's ROUND keeps an integer an integer (ROUND(COUNT(x), 2) stays int).
        c.CreateFunction("round", (object v, long digits) => v switch
        {
            long l => (object)l,
            double d => Math.Round(d, (int)Math.Clamp(digits, 0, 15), MidpointRounding.AwayFromZero),
            string s when double.TryParse(s, CultureInfo.InvariantCulture, out var d) => Math.Round(d, (int)Math.Clamp(digits, 0, 15), MidpointRounding.AwayFromZero),
            _ => null
        });
    }

    public static string Text(DateTime t) => t.ToString("yyyy-MM-dd HH:mm:ss.FFFFFFF", CultureInfo.InvariantCulture).TrimEnd('.');

    public static bool LooksLikeDate(string s) => IsoDate.IsMatch(s);

    // A number is a day count from 1900-01-01, as SQL Server converts int to datetime.
    public static DateTime? Date(object v) => v switch
    {
        long l => new DateTime(1900, 1, 1).AddDays(l),
        double d => new DateTime(1900, 1, 1).AddDays(d),
        string s when DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out var t) => t,
        string => throw new TSqlException("Conversion failed when converting date and/or time from character string."),
        _ => null
    };

    /// <summary>
    /// The result is text, yyyy-MM-dd for date and the full timestamp otherwise. SQL Server returns
    /// a date or datetime value instead.
    /// </summary>
    static string Convert(string type, object v) =>
        Date(v) is DateTime t ? (type == "date" ? t.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) : Text(t)) : null;

    static string Part(string p) => p switch
    {
        "yy" or "yyyy" => "year", "qq" or "q" => "quarter", "mm" or "m" => "month", "dy" or "y" => "dayofyear",
        "dd" or "d" => "day", "wk" or "ww" => "week", "dw" or "w" => "weekday", "hh" => "hour",
        "mi" or "n" => "minute", "ss" or "s" => "second", _ => p
    };

    /// <summary>
    /// Weekday always counts Sunday as 1, and weeks always start on Sunday, whatever SET DATEFIRST
    /// says; SQL Server follows DATEFIRST. Parts that SQL Server accepts but this list lacks, such
    /// as millisecond, throw here.
    /// </summary>
    static long DatePart(string part, DateTime t) => Part(part) switch
    {
        "year" => t.Year, "quarter" => (t.Month + 2) / 3, "month" => t.Month, "dayofyear" => t.DayOfYear, "day" => t.Day,
        "week" => (t.DayOfYear + (int)new DateTime(t.Year, 1, 1).DayOfWeek - 1) / 7 + 1, "weekday" => (int)t.DayOfWeek + 1,
        "hour" => t.Hour, "minute" => t.Minute, "second" => t.Second,
        _ => throw new TSqlException($"'{part}' is not a recognized datepart option.")
    };

    // Counts boundaries crossed, as SQL Server's DATEDIFF does (weeks start on Sunday).
    static long DateDiff(string part, DateTime a, DateTime b) => Part(part) switch
    {
        "year" => b.Year - a.Year,
        "quarter" => (b.Year * 4 + (b.Month - 1) / 3) - (a.Year * 4 + (a.Month - 1) / 3),
        "month" => (b.Year * 12 + b.Month) - (a.Year * 12 + a.Month),
        "day" or "dayofyear" or "weekday" => (b.Date - a.Date).Days,
        "week" => (b.Date.AddDays(-(int)b.DayOfWeek) - a.Date.AddDays(-(int)a.DayOfWeek)).Days / 7,
        "hour" => (long)(Trunc(b, TimeSpan.TicksPerHour) - Trunc(a, TimeSpan.TicksPerHour)).TotalHours,
        "minute" => (long)(Trunc(b, TimeSpan.TicksPerMinute) - Trunc(a, TimeSpan.TicksPerMinute)).TotalMinutes,
        "second" => (long)(Trunc(b, TimeSpan.TicksPerSecond) - Trunc(a, TimeSpan.TicksPerSecond)).TotalSeconds,
        _ => throw new TSqlException($"'{part}' is not a recognized datediff option.")
    };

    static DateTime Trunc(DateTime t, long unit) => new(t.Ticks / unit * unit);

    static DateTime DateAdd(string part, long n, DateTime t) => Part(part) switch
    {
        "year" => t.AddYears((int)n), "quarter" => t.AddMonths(3 * (int)n), "month" => t.AddMonths((int)n),
        "day" or "dayofyear" or "weekday" => t.AddDays(n), "week" => t.AddDays(7 * n),
        "hour" => t.AddHours(n), "minute" => t.AddMinutes(n), "second" => t.AddSeconds(n),
        _ => throw new TSqlException($"'{part}' is not a recognized dateadd option.")
    };
}
