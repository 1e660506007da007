/*
 * Declares a single mode, Default, with value 0, which is also the enum's default.
 */
namespace Dashboard.UiComponents.Dtos.Enums
{
    public enum TopOptionModeEnumDto
    {
        Default = 0
    }
}
