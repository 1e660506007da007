/*
 * Static delegate hooks for showing messages and asking confirmations; null until something
 * assigns them.
 */
using Dashboard.Dto.Enums;

namespace Dashboard.UiComponents;

public class NotificationService
{
    public static Action<string, UiMessageLevelEnumDto> ShowMessage;

    public static Func<string, string, bool, ValueTask<bool>> Confirm { get; set; }
}
