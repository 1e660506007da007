/*
 * Holds one dashboard component's definition as used for data requests: its query and
 * configuration, chart and widget types, axis labels, colors, drill-down controls and the stream
 * dimension it draws on. LocalizedName is the only member with logic; every other member is a
 * plain settable property.
 */
using Dashboard.UiComponents.Dtos.Controls;
using Dashboard.UiComponents.Dtos.DynamicStream;
using Dashboard.UiComponents.Dtos.Enums;
using System;
using System.Collections.Generic;

namespace Dashboard.UiComponents.Dtos.DataRequest
{
    public class ComponentDataDto
    {
        public Guid Id { get; set; }

        public string Code { get; set; }

        /// <summary>
        /// Computed on each read from the current thread culture: it returns NameAr under an "ar"
        /// culture and Name otherwise, and it has no setter.
        /// </summary>
        public string LocalizedName => CultureHelper.GetCurrentLanguageString(NameAr, Name);

        public string Name { get; set; }

        public string NameAr { get; set; }

        /// <summary>
        /// Typed as object, so any shape can be assigned; readers must cast or serialize it
        /// themselves.
        /// </summary>
        public object ComponentQuery { get; set; }

        public object ComponentConfiguration { get; set; }

        public bool IsQueryDependent { get; set; }

        public ComponentTypeEnumDto ComponentTypeID { get; set; }

        public ChartTypeEnumDto ChartTypeID { get; set; }

        /// <summary>
        /// Nullable, unlike ComponentTypeID and ChartTypeID, so it can be left unset.
        /// </summary>
        public int? WidgetTypeID { get; set; }

        public string ComponentWidth { get; set; }

        public string Where { get; set; }

        public bool IsActive { get; set; }

        public Guid ControlId { get; set; }

        /// <summary>
        /// Kept alongside ComponentConfiguration and ComponentConfigurationObject; nothing here
        /// keeps the three in sync.
        /// </summary>
        public string ComponentConfigurationAsJson { get; set; }

        public object ComponentConfigurationObject { get; set; }

        public ControlConfigurationSwitchDto Switch { get; set; }

        public List<string> SwitchComponents { get; set; }

        public List<DrillDownControlItem> DrillDownControls { get; set; }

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
