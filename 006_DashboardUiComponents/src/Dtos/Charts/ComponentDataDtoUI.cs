/*
 * View-side data of one dashboard component: its identity, localized name, query rows,
 * configuration in three forms, chart type, width, drill-down controls, colors, axis labels and
 * titles.
 */
using Dashboard.UiComponents.Dtos.Controls;
using Dashboard.UiComponents.Dtos.Enums;
using System;
using System.Collections.Generic;
using System.Dynamic;

namespace Dashboard.UiComponents.Dtos.Charts;

public class ComponentDataDtoUI
{
    public Guid Id { get; set; }
    public string Code { get; set; }
    /// <summary>
    /// Chooses NameAr or Name through CultureHelper according to the current language.
    /// </summary>
    public string LocalizedName => CultureHelper.GetCurrentLanguageString(NameAr, Name);
    public string Name { get; set; }
    public string NameAr { get; set; }
    /// <summary>
    /// Each row of the query result is an object array.
    /// </summary>
    public List<object[]> ComponentQuery { get; set; }
    /// <summary>
    /// Typed, JSON-string and dynamic forms of the configuration are set independently; nothing in
    /// this class keeps them in step.
    /// </summary>
    public ComponentDataConfigurationDto ComponentConfiguration { get; set; }
    public string ComponentConfigurationAsJson { get; set; }
    public ExpandoObject ComponentConfigurationObject { get; set; }
    public bool IsQueryDependent { get; set; }
    /// <summary>
    /// An integer component type, kept separate from the enum-typed chart type below.
    /// </summary>
    public int ComponentTypeID { get; set; }
    public ChartTypeEnumDto ChartTypeID { get; set; }
    public string ComponentWidth { get; set; }
    public string Where { get; set; }
    public List<DrillDownControlItem> DrillDownControls { get; set; }
    public List<string> Colors { get; set; }
    public string FirstXAxisLabel { get; set; }
    public string SecondXAxisLabel { get; set; }
    public string YAxisLabel { get; set; }
    public string Title { get; set; }
    public string Subtitle { get; set; }
}
