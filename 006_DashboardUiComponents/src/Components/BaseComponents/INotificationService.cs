using Dashboard.Dto.Enums;
using Microsoft.AspNetCore.Components;

namespace Dashboard.UiComponents.Components.BaseComponents;

/// <summary>
/// Cascaded confirm and message callbacks that a component receives from its host.
/// </summary>
public interface INotificationService
{
    /// <summary>
    /// Gets or sets the confirm.
    /// </summary>
    /// <value>
    /// The confirm.
    /// </value>
    [CascadingParameter]
    Func<string, string, bool, ValueTask<bool>> Confirm { get; set; }

    /// <summary>
    /// Gets or sets the show message.
    /// </summary>
    /// <value>
    /// The show message.
    /// </value>
    [CascadingParameter]
    Func<UiMessageLevelEnumDto, string, string, Task> ShowMessage { get; set; }
}
