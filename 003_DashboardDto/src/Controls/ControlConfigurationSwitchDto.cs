/*
 * Describes a switch: whether it is enabled, its list of options, and a nullable type that stays
 * null when unset.
 */
using System;
using System.Collections.Generic;

namespace Dashboard.Dto.Controls
{
    public class ControlConfigurationSwitchDto
    {
        public bool IsEnabled { get; set; }
        public List<ControlConfigurationSwitchItemDto> Options { get; set; }
        public ControlSwitchTypeEnumDto? Type { get; set; }
    }

    /// <summary>
    /// One switch option, pairing an integer Value with Key and KeyAr labels.
    /// </summary>
    public class ControlConfigurationSwitchItemDto
    {
        public int Value { get; set; }
        public string Key { get; set; }
        public string KeyAr { get; set; }
    }
}
