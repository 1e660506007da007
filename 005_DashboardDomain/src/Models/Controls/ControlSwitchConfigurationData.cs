/*
 * Switch settings stored for a control or dashboard. Options starts empty, and Control.GetModes
 * reads this object only when Options holds at least one entry.
 */
using Dashboard.Domain.Models.Enums;
using System.Collections.Generic;

namespace Dashboard.Domain.Models.Controls;

public class ControlSwitchConfigurationData
{
    public bool IsEnabled { get; set; }
    public ControlSwitchTypeEnum Type { get; set; }
    public List<ControlSwitchConfigurationOption> Options { get; set; } = new();
}

public class ControlSwitchConfigurationOption
{
    public int Value { get; set; }
    public string? Key { get; set; }
    public string? KeyAr { get; set; }
}
