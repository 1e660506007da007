/*
 * A control with its identity, names, type, query, auto-filter flag, configuration and switch
 * modes, together with the components it carries. GetControlComponentsFiltersDto pairs it with
 * component filters.
 */
using Dashboard.Dto.DataRequest;
using Dashboard.Dto.Enums;
using System;
using System.Collections.Generic;

namespace Dashboard.Dto.Controls
{
    public class ControlWithComponentsDto
    {
        public ControlWithComponentsDto()
        {
        }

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

        public ControlTypeEnumDto ControlTypeId { get; set; }

        public string ControlQuery { get; set; }

        public bool AutoFilter { get; set; }

        public ControlConfigurationDto Configuration { set; get; }
        
        /// <summary>
        /// Reuses the switch shape already used inside Configuration.Switch.
        /// </summary>
        public ControlConfigurationSwitchDto Modes { get; set; }
        /// <summary>
        /// Starts empty so components can be added without a null check.
        /// </summary>
        public List<ComponentDataDto> ComponentList { get; set; } = new List<ComponentDataDto>();

    }
}
