/*
 * A single option mode, Default, at zero, so any unset value equals it.
 */
namespace Dashboard.Dto.Enums;

public enum TopOptionModeEnumDto
{
    Default =0
}
