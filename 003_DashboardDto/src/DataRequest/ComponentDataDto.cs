/*
 * Describes one dashboard component as sent for rendering: its identity, query and configuration,
 * chart and widget types, switch and drill-down controls, its stream dimension and its display
 * labels. Names come in English and Arabic, and LocalizedName chooses between them through
 * CultureHelper.GetCurrentLanguageString, passing NameAr first and Name second. The query and
 * configuration are untyped objects, and the configuration is also held as a JSON string and as a
 * separate object.
 */
using Dashboard.Dto.DynamicStream;
using Dashboard.Dto.Enums;

using System.Collections.Generic;

using System;

namespace Dashboard.Dto.DataRequest
{
    public class ComponentDataDto
    {
        public Guid Id { get; set; }
        public string Code { get; set; }
        /// <summary>
        /// Computed on each read, so it follows whatever language is current at that moment; it has
        /// no setter and nothing is stored.
        /// </summary>
        public string LocalizedName => CultureHelper.GetCurrentLanguageString(NameAr, Name);
        public string Name { get; set; }
        public string NameAr { get; set; }
        public object ComponentQuery { get; set; }
        public object ComponentConfiguration { get; set; }
        public bool IsQueryDependent { get; set; }
        public ComponentTypeEnumDto ComponentTypeID { get; set; }
        public ChartTypeEnumDto ChartTypeID { get; set; }
        public int? WidgetTypeID { get; set; }
        public string ComponentWidth { get; set; }
        public string Where { get; set; }
        public bool IsActive { get; set; }
        public Guid ControlId { get; set; }
        public string ComponentConfigurationAsJson { get; set; }
        public object ComponentConfigurationObject { get; set; }
        public Controls.ControlConfigurationSwitchDto Switch { get; set; }
        public List<string> SwitchComponents { get; set; }
        public List<Controls.DrillDownControlItem> DrillDownControls { get; set; }
        public Guid? DynamicStreamId { get; set; }
        public Guid? DimensionId { get; set; }
        public ColumnFieldDto Dimension { get; set; }
        public DataSourceEnumDto? DataSource { get; set; }
        public List<string> Colors { get; set; }

        public string FirstXAxisLabel { get; set; }
        public string SecondXAxisLabel { get; set; }
        public string YAxisLabel { get; set; }
        public string Title { get; set; }
        public string Subtitle { get; set; }
    }
}
