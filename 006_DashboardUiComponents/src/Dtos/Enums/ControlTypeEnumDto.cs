/*
 * Tells a dashboard (9) from a template (16); only these two values are named.
 */
namespace Dashboard.UiComponents.Dtos.Enums
{
    public enum ControlTypeEnumDto
    {
        Dashboard = 9,
        Template = 16
    }
}
