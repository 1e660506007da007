/*
 * Per-component display and drill-down settings: a filter id and value, drill-down controls and
 * their filters, progress labels and color, font sizes, component switching and sub-headers.
 */
using Dashboard.UiComponents.Dtos.Controls;
using System.Collections.Generic;

namespace Dashboard.UiComponents.Dtos.Charts;

public class ComponentDataConfigurationDto
{
    public string filterID { get; set; }
    public string filterValue { get; set; }
    public List<int> DefaultCategories { get; set; }
    /// <summary>
    /// Each item holds a value, a control id and its own filter list.
    /// </summary>
    public List<DrillDownControlItem> Controlids { get; set; }
    /// <summary>
    /// Nullable so an absent setting stays null rather than reading as 0.
    /// </summary>
    public int? Indexofvalue { get; set; }
    public int? DrillDownType { get; set; }
    public int? colorindex { get; set; }
    public string ControlId { get; set; }
    public List<DrillDownControlItemFilter> Filter { get; set; }
    public string NameAboveProgress { get; set; }
    public string NameUnderProgress { get; set; }
    public string progressColor { get; set; }
    public bool DefaultMode { get; set; }
    public int RemoveEvery { get; set; }
    public List<int?> RemoveNotAt { get; set; }
    public List<string> SwitchComponents { get; set; }
    public string prevFilter { get; set; }
    public int? FontSize { get; set; }
    public string TitleFontSize { get; set; }
    public List<string> subHeaders { get; set; }
    /// <summary>
    /// Null means the setting was never given, which is distinct from false.
    /// </summary>
    public bool? isDefaultValue { get; set; }
}
