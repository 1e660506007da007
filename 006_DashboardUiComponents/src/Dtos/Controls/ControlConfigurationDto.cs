/*
 * Settings of a dashboard control: its switch configuration and several id, unit and rule fields,
 * along with the switch options and the switch type enum.
 */
using System.Collections.Generic;

namespace Dashboard.UiComponents.Dtos.Controls;

public class ControlConfigurationDto
{
    public ControlConfigurationSwitchDto Switch { get; set; }
    public int Oraclecontrolid { get; set; }
    public string Unitvalue { get; set; }
    public string Oraclecontrolidfilterid { get; set; }
    public string Drilldowncontrolname { get; set; }
    public string RuleNameID { get; set; }
    public string RuleNameKey { get; set; }
    public int RuleNameValue { get; set; }
}

public class ControlConfigurationSwitchDto
{
    public bool IsEnabled { get; set; }
    /// <summary>
    /// Each option pairs an integer value with English and Arabic keys.
    /// </summary>
    public List<ControlConfigurationSwitchItemDto> Options { get; set; }
    /// <summary>
    /// Nullable, so a switch with no type stays null rather than taking an undeclared 0.
    /// </summary>
    public ControlSwitchTypeEnumDto? Type { get; set; }
}

public class ControlConfigurationSwitchItemDto
{
    public int Value { get; set; }
    public string Key { get; set; }
    public string KeyAr { get; set; }
}

public enum ControlSwitchTypeEnumDto
{
    /// <summary>
    /// Numbering starts at 1, so the default value 0 is not a member.
    /// </summary>
    SwitchComponent = 1,
    Measures = 2,
}
