/*
 * Blazor component that manages a list of dynamic streams. On initialization it loads them through
 * StreamConsumer and keeps isLoading true until that call ends. UpdateStreamList lets a caller add
 * or replace one stream, and DeleteStream removes one after the user confirms. Confirm and
 * ShowMessage come from cascading values and are dereferenced without null checks, so an ancestor
 * must supply them.
 */
using Dashboard.Dto.ApiResponse;
using Dashboard.Dto.DynamicStream;
using Dashboard.Dto.Enums;
using Dashboard.Dto.Localization;
using Dashboard.UiComponents.Components.BaseComponents;
using Dashboard.UiComponents.Consumers;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;

namespace Dashboard.UiComponents.Components.Stream.StreamConfiguration;

public partial class StreamConfigurationComponent : ComponentBase, INotificationService
{
    #region parameters
    [Inject] private IStringLocalizer<DashboardResource> Loc { get; set; } = null!;
    [Inject] private IJSRuntime _js { get; set; } = null!;
    [Inject] private StreamConsumer _streamConsumer { get; set; } = null!;

    [Parameter] public Action<Guid> OpenStreamAnalysis { get; set; } = null!;
    [Parameter] public Action<Guid> OpenStreamConfigurations { get; set; } = null!;
    [Parameter] public Action<Guid> OpenStreamFilters { get; set; } = null!;
    [Parameter] public Action OpenAddStreamFromExcel { get; set; } = null!;

    [CascadingParameter]
    public Func<string, string, bool, ValueTask<bool>>? Confirm { get; set; }
    [CascadingParameter]
    public Func<UiMessageLevelEnumDto, string, string?, Task>? ShowMessage { get; set; }

    #endregion

    #region properties
    private bool isLoading { get; set; } = true;
    List<DynamicStreamDto> streams { get; set; } = new List<DynamicStreamDto>();
    #endregion

    #region MainStream
    protected override async Task OnInitializedAsync()
    {
        await GetStreams();
        // Cleared whether GetStreams succeeded or failed, so the loading state always ends.
        isLoading = false;
        StateHasChanged();
    }

    public void UpdateStreamList(DynamicStreamDto stream)
    {
        // GetStreams leaves the list null after a failed load; this recreates it so a later update
        // still works.
        streams ??= new List<DynamicStreamDto>();

        var existStream = streams.FirstOrDefault(x => x.Id == stream.Id);

        if (existStream is null)
        {
            // A stream whose Id is not yet listed is placed at the top.
            streams.Insert(0, stream);
        }
        else
        {
            // The index is read before removal so the replacement keeps its position; a match at
            // index 2 is removed and the new stream is inserted at 2.
            var index = streams.IndexOf(existStream);
            streams.Remove(existStream);
            streams.Insert(index, stream);
        }

        StateHasChanged();
    }

    private async Task DeleteStream(DynamicStreamDto stream)
    {
        if (await Confirm!(Loc["Delete"], Loc["StreamDeleteConfirm"], true))
        {
            var response = await _streamConsumer.DeleteStream(stream.Id);

            // Both the transport result and the payload's IsSuccess must hold; Data is assumed
            // non-null when Success is true.
            if (response.Success && response.Data!.IsSuccess)
            {
                streams.Remove(stream);
                StateHasChanged();

                ShowMessage!(UiMessageLevelEnumDto.Success, Loc["StreamDeleted"], null);
                return;
            }

            ShowMessage!(UiMessageLevelEnumDto.Error, response.ErrorMessage!, null);
        }
    }

    private async Task GetStreams()
    {
        CommonApiResponse<List<DynamicStreamDto>> response = await _streamConsumer.GetStreams();

        if (response.Success)
            streams = response.Data!;
        else
        {
            // On failure the list becomes null rather than empty.
            streams = null!;
            ShowMessage!(UiMessageLevelEnumDto.Error, response.ErrorMessage!, null);
        }
    }
    #endregion
}
