/*
 * Kinds of control switch, between measures or between components; values start at 1.
 */
namespace Dashboard.Domain.Models.Controls
{
    public enum ControlSwitchTypeEnum
    {
        Measures = 1,
        SwitchComponent = 2
    }
}
