/*
 * Loads the data-source list, and when StreamId is set also the saved stream and its table's
 * columns and type suggestions, before clearing isLoading. Submit sends the same Model to the
 * create call when StreamId is Guid.Empty and to the update call otherwise, then passes the
 * returned stream to UpdateListItem. Failed calls, except the suggestions call, are reported
 * through the cascading ShowMessage with the response's error or a localized warning.
 */
using Dashboard.Dto.DataRequest;
using Dashboard.Dto.DynamicStream;
using Dashboard.Dto.Enums;
using Dashboard.Dto.Localization;
using Dashboard.UiComponents.Components.BaseComponents;
using Dashboard.UiComponents.Consumers;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;

namespace Dashboard.UiComponents.Components.Stream.StreamConfiguration;

/// <summary>
/// Creates a stream (StreamId Guid.Empty) or edits one: its data source, table and names, and its
/// measures, dimensions and date dimensions, picked from the table's columns by the column
/// components, which edit the model's lists in place.
/// </summary>
public partial class StreamConfigurationDetailsComponent : ComponentBase, INotificationService
{
    #region parameters
    [Inject] private IStringLocalizer<DashboardResource> Loc { get; set; } = null!;
    [Inject] private StreamConsumer _streamConsumer { get; set; } = null!;

    [Parameter] public Guid StreamId { get; set; }
    [Parameter] public RenderFragment? BackNavigation { get; set; }
    /// <summary>
    /// Called only after a successful create or update, with the stream the server returned.
    /// </summary>
    [Parameter] public Action<DynamicStreamDto>? UpdateListItem { get; set; }

    [CascadingParameter]
    public Func<string, string, bool, ValueTask<bool>>? Confirm { get; set; }
    [CascadingParameter]
    public Func<UiMessageLevelEnumDto, string, string?, Task>? ShowMessage { get; set; }
    #endregion

    #region properties
    private bool isLoading { get; set; } = true;
    private Guid UniqueId = Guid.NewGuid();
    /// <summary>
    /// Created with empty lists so that a new stream's column components have lists to edit in
    /// place; OnInitializedAsync restores them after it loads a saved stream.
    /// </summary>
    private DynamicStreamDetailsViewModel Model = new DynamicStreamDetailsViewModel { Measures = new(), Dimensions = new(), DateDimensions = new() };
    private List<DdlDto> dataSources = new List<DdlDto>();
    private List<TableColumnsDto> tableColumns = new List<TableColumnsDto>();
    /// <summary>
    /// Null while the suggestions load: the column components show their loader.
    /// </summary>
    private List<TableColumnSuggestionDto>? tableSuggestions = new List<TableColumnSuggestionDto>();
    #endregion

    protected override async Task OnInitializedAsync()
    {
        var dataSourcesResponse = await _streamConsumer.GetDataSources();
        if (dataSourcesResponse.Success)
            dataSources = dataSourcesResponse.Data!;
        else
            ShowMessage!(UiMessageLevelEnumDto.Error, dataSourcesResponse.ErrorMessage!, null);

        if (StreamId != Guid.Empty)
        {
            var response = await _streamConsumer.GetStreamDetails(StreamId);
            if (response.Success)
            {
                Model = response.Data!;
                // A saved stream may come back with null lists; these lines restore the empty
                // lists that the column components add to and remove from.
                Model.Measures ??= new();
                Model.Dimensions ??= new();
                Model.DateDimensions ??= new();
                // Runs only after Model holds the saved TableName and DataSourceId, which the
                // column and suggestion calls read.
                await SearchTable();
            }
            else
                ShowMessage!(UiMessageLevelEnumDto.Error, response.ErrorMessage!, null);
        }
        // Cleared after every await above, whether or not those calls succeeded, so a failed load
        // still ends the loading state.
        isLoading = false;
    }

    /// <summary>
    /// Reads the table's columns and the suggested column types from the chosen data source.
    /// </summary>
    private async Task SearchTable()
    {
        var response = await _streamConsumer.GetTableColumns(Model.TableName, Model.DataSourceId);
        if (!response.Success)
        {
            // Drops the columns of any table searched before; tableSuggestions keeps its last
            // value.
            tableColumns = new List<TableColumnsDto>();
            ShowMessage!(UiMessageLevelEnumDto.Warning, Loc["SearchTableNotFound"], null);
            return;
        }
        tableColumns = response.Data!;
        // Setting null and rendering at once shows the columns with the suggestion loader while
        // the second call is awaited.
        tableSuggestions = null;
        StateHasChanged();

        var suggestions = await _streamConsumer.GetTableSuggestions(Model.TableName, Model.DataSourceId);
        // A failed suggestions call gives an empty list with no message, and that still ends the
        // loader.
        tableSuggestions = suggestions.Success ? suggestions.Data! : new List<TableColumnSuggestionDto>();
    }

    private async Task Submit()
    {
        ShowMessage!(UiMessageLevelEnumDto.ShowInProgress, "", null);
        // StreamId, not Model.Id, picks create or update, so a component opened with Guid.Empty
        // always creates.
        var response = StreamId == Guid.Empty ? await _streamConsumer.CreateStream(Model) : await _streamConsumer.UpdateStream(Model);
        if (response.Success)
        {
            ShowMessage!(UiMessageLevelEnumDto.Success, StreamId == Guid.Empty ? Loc["StreamCreated"] : Loc["StreamUpdated"], null);
            UpdateListItem?.Invoke(response.Data!);
        }
        else
            ShowMessage!(UiMessageLevelEnumDto.Error, response.ErrorMessage!, null);
    }
}
