/*
 * Renders no markup of its own and raises ComponentLoadedEvent after its first render completes,
 * so a parent learns when it has loaded.
 */
using Microsoft.AspNetCore.Components;
namespace Dashboard.UiComponents.Components.Loader;
public class ComponentLoaded : ComponentBase
{
    [Parameter]
    public EventCallback ComponentLoadedEvent { get; set; }

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        // Later re-renders do not raise the event again.
        if (firstRender)
            await ComponentLoadedEvent.InvokeAsync();
    }
}
