/*
 * View data for rendering one component: identity, names, query rows, configuration, chart type,
 * width, drill-down controls, colors and axis labels.
 */
using Dashboard.Dto.Enums;
using System.Dynamic;

namespace Dashboard.Dto.Charts
{
    public class ComponentDataDtoUI
    {
        public Guid Id { get; set; }

        public string Code { get; set; }

        /// <summary>
        /// Read-only; recomputed on each access from NameAr and Name through CultureHelper.
        /// </summary>
        public string LocalizedName
        {
            get { return CultureHelper.GetCurrentLanguageString(NameAr, Name); }
        }

        public string Name { get; set; }

        public string NameAr { get; set; }

        /// <summary>
        /// Each row is an untyped object array, so consumers must know the column order.
        /// </summary>
        public List<object[]> ComponentQuery { get; set; }

        /// <summary>
        /// The configuration can arrive as a typed object, raw JSON or an ExpandoObject; nothing in
        /// this class keeps the three in sync.
        /// </summary>
        public ComponentDataConfigurationDto ComponentConfiguration { get; set; }
        public string ComponentConfigurationAsJson { get; set; }
        public ExpandoObject ComponentConfigurationObject { get; set; }

        public bool IsQueryDependent { get; set; }

        public int ComponentTypeID { get; set; }

        public ChartTypeEnumDto ChartTypeID { get; set; }

        public string ComponentWidth { get; set; }

        public string Where { get; set; }

        public List<Controls.DrillDownControlItem> DrillDownControls { get; set; }

        public List<string>? Colors { get; set; }

        public string FirstXAxisLabel { get; set; }
        public string SecondXAxisLabel { get; set; }
        public string YAxisLabel { get; set; }
        public string Title { get; set; }
        public string Subtitle { get; set; }
    }
}
