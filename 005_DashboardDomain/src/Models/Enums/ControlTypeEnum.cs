/*
 * Control kinds with the fixed values 9 and 16 only; other numbers name nothing.
 */
namespace Dashboard.Domain.Models.Enums
{
    public enum ControlTypeEnum
    {
        Dashboard = 9,
        Template = 16
    }
}
