/*
 * A dashboard control together with its component list: identity, localized name, control type,
 * query, an auto-filter flag, configuration and modes.
 */
using Dashboard.UiComponents.Dtos.DataRequest;
using Dashboard.UiComponents.Dtos.Enums;
using System;
using System.Collections.Generic;

namespace Dashboard.UiComponents.Dtos.Controls;

public class ControlWithComponentsDto
{
    public Guid Id { get; set; }
    public string Code { get; set; }
    /// <summary>
    /// Chooses NameAr or Name through CultureHelper according to the current language.
    /// </summary>
    public string LocalizedName => CultureHelper.GetCurrentLanguageString(NameAr, Name);
    public string Name { get; set; }
    public string NameAr { get; set; }
    public ControlTypeEnumDto ControlTypeId { get; set; }
    public string ControlQuery { get; set; }
    public bool AutoFilter { get; set; }
    /// <summary>
    /// Starts empty, so components can be added without a null check.
    /// </summary>
    public List<ComponentDataDto> ComponentList { get; set; } = new List<ComponentDataDto>();
    public ControlConfigurationDto Configuration { get; set; }
    /// <summary>
    /// The same type as Configuration.Switch, but set separately from it.
    /// </summary>
    public ControlConfigurationSwitchDto Modes { get; set; }
}
