/*
 * UI message severities from Info at zero, plus signals that show or hide progress.
 */
namespace Dashboard.Dto.Enums;

public enum UiMessageLevelEnumDto
{
    Info = 0,
    Success = 1,
    Warning = 2,
    Error = 3,
    ShowInProgress = 4,
    HideInProgress = 5
}
