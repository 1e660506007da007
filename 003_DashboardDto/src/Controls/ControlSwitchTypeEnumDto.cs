/*
 * Two control switch kinds, numbered explicitly from one rather than zero.
 */
using System.ComponentModel.DataAnnotations;

namespace Dashboard.Dto.Controls;

public enum ControlSwitchTypeEnumDto
{
    SwitchComponent = 1,
    Measures = 2
}
