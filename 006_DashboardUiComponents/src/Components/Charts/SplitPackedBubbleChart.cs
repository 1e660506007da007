/*
 * Turns tabular query rows into a split packed bubble chart drawn by a JavaScript module.
 * SetChartData or SetCurrentMode store the input or mode, register a .NET reference so script can
 * call PointClickEvent, run PrepareData to build categories and series, serialize them with
 * Json.NET and pass them to the module's createLinechart with labels and colors. Rows are object
 * arrays: column 1 names the series or category, column 2 the category or the OneAxisMode marker,
 * and values start at column 3. When the count exceeds the SeriesCount setting, a localized
 * too-large message replaces the chart container.
 */
using Dashboard.Dto.Charts;
using Dashboard.Dto.Controls;
using Dashboard.Dto.Enums;
using Dashboard.Dto.Filters;
using Dashboard.Dto.Localization;
using Dashboard.UiComponents.Components.BaseComponents;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Newtonsoft.Json;
using System.Data;
using System.Globalization;
namespace Dashboard.UiComponents.Components.Charts;

public class SplitPackedBubbleChart : ChartBase, INotificationService
{
	#region Parameters

	[Parameter]
	public ControlWithComponentsDto Control { get; set; }

	[Inject]
	private IConfiguration _config { get; set; }

	[Parameter]
	public List<string> Color { get; set; }

	[CascadingParameter]
	public Func<string, string, bool, ValueTask<bool>> Confirm { get; set; }

	[CascadingParameter]
	public Func<UiMessageLevelEnumDto, string, string, Task> ShowMessage { get; set; }

	[Inject]
	private IJSRuntime _js { get; set; }
	#endregion

	#region Properties

	private DotNetObjectReference<SplitPackedBubbleChart> dotNetHelper;

	/// <summary>
	/// Cleared by PrepareData when counts exceed the SeriesCount setting; BuildRenderTree then
	/// swaps the chart container for a message.
	/// </summary>
	private bool validSeriesCount { get; set; } = true;

	public ComponentDataDtoUI ComponentDataDto { get; set; }

	private SplitPackedBubbleChartData ChartData { get; set; } = new SplitPackedBubbleChartData();

	public int ChartType { get; set; }

	public bool IsIndexed { get; set; } = true;

	/// <summary>
	/// Index of the selected switch option; PrepareData reads values from column CurrentMode + 3,
	/// so mode 0 uses column 3.
	/// </summary>
	private int CurrentMode { get; set; }

	private IJSObjectReference module;

	[Inject]
	IStringLocalizer<DashboardResource> Loc { get; set; }

	private List<FilterValueDto> filterList;

	#endregion

	#region Rendering

	protected override void BuildRenderTree(RenderTreeBuilder __builder)
	{
		if (validSeriesCount)
		{
			__builder.OpenElement(0, "figure");
			__builder.AddAttribute(1, "class", "highcharts-figure");
			__builder.AddAttribute(2, "style", "height: 100%");
			__builder.OpenElement(3, "div");
			__builder.AddAttribute(4, "class", "h-100");
			// UniqueId and PreviewUniqeId together keep two copies of one chart in separate
			// containers; both are also passed to createLinechart.
			__builder.AddAttribute(5, "id", $"container-{UniqueId}{PreviewUniqeId}");
			__builder.CloseElement();
			__builder.CloseElement();
			return;
		}

		__builder.OpenElement(6, "div");
		__builder.AddAttribute(7, "style", "display: flex; align-items: center; height: 100%; align-self: center;");
		__builder.OpenElement(8, "span");
		__builder.AddContent(9, Loc["The data returned is too large to display."].Value);
		__builder.CloseElement();
		__builder.CloseElement();
	}
	#endregion

	#region Component Lifecycle

	protected override async Task OnAfterRenderAsync(bool firstRender)
	{
		await base.OnAfterRenderAsync(firstRender);
	}
	#endregion

	#region Events

	[JSInvokable("PointClickEvent")]
	public async Task PointClickEvent(int index, string seriesName, string categoryName, double x, double y)
	{
		// Clicks do nothing when no context-menu handler is cascaded down.
		if (ShowContextMenu != null)
		{
			// All() is true on an empty sequence, so rows with no column 2 at all count as
			// one-axis mode. In that mode the page is column 1 of the row at the clicked index,
			// among the rows with a column 1 value, whose order must match the points.
			var page = ComponentDataDto.ComponentQuery.Where(e => e[2] != null).All(g => g[2].ToString() == "OneAxisMode") ? ComponentDataDto.ComponentQuery.Where(e => e[1] != null).ToList()[index][1].ToString() : categoryName;

			// Outside one-axis mode the clicked category name itself is passed as the page.
			ShowContextMenu(x, y, page);
		}
	}

	[JSInvokable("ViewChartTable")]
	public async Task ViewChartTable(string ComponentTableId)
	{
	}
	#endregion

	#region Private Methods
	/// <summary>
	/// Rebuilds ChartData from scratch on each call, so switching modes never piles up series;
	/// exceptions are only logged, leaving ChartData as far as it got.
	/// </summary>
	private async Task PrepareData()
	{
		try
		{
            // One-axis mode: categories become the distinct column 1 values and a single series
            // named after FirstXAxisLabel gets one bubble per category.
            if (ComponentDataDto.ComponentQuery.Where(e => e[2] != null).ToList().All(g => (g[2].ToString() == "OneAxisMode")))
            {
				ChartData = new SplitPackedBubbleChartData
				{
					Categories = ComponentDataDto.ComponentQuery.Where(e => e[1] != null).Select(c => c[1].ToString()).Distinct().ToList(),

					ChartSeries = new List<SplitPackedBubbleChartSeries>()
				};
					// Rows with an empty column 2 are left out, and grouping by column 1 gives one
					// group per category; rows for A, A and B give two groups, checked against
					// SeriesCount.
					var seriesWithData = ComponentDataDto.ComponentQuery.Where(e => e[1] != null && e[2] != null && e[2].ToString() != "").GroupBy(c => c[1].ToString());

					// SeriesCount must be an integer in configuration; a missing or non-numeric
					// value throws, is caught below and leaves validSeriesCount unchanged.
					if (seriesWithData != null && seriesWithData.Count() <= int.Parse(_config["SeriesCount"]))
					{
						validSeriesCount = true;
						var series = new SplitPackedBubbleChartSeries
						{
							Name = ComponentDataDto.FirstXAxisLabel, data = new List<SplitPackedBubbleChartSeriesData>(),

						};
						foreach (var seriesData in seriesWithData)
						{
							// One-axis mode always reads its value from column 3, whatever
							// CurrentMode is.
							var firstSelectedIndex = 3;

							// Every group fills the same series, so all bubbles land in one
							// series.
							FillSeriesData(series, firstSelectedIndex, seriesData);
							}
						ChartData.ChartSeries.Add(series);
					}
					else
					{
						validSeriesCount = false;
					}
			}
            else
            {
				ChartData = new SplitPackedBubbleChartData
				{
					Categories = new List<string>(),

					ChartSeries = new List<SplitPackedBubbleChartSeries>()
				};

				// Configured default categories fix the set and order of categories; otherwise the
				// distinct column 2 values are used in row order.
				if (ComponentDataDto.ComponentConfiguration.DefaultCategories != null && ComponentDataDto.ComponentConfiguration.DefaultCategories.Any())
				{
					ChartData.Categories = ComponentDataDto.ComponentConfiguration.DefaultCategories.Select(c => c.ToString()).ToList();
				}
				else
				{
					ChartData.Categories = ComponentDataDto.ComponentQuery.Select(c => c[2].ToString()).Distinct().ToList();
				}
				
				if (CurrentMode >= 0)
				{
					// One series per distinct column 1 value; here the limit is checked against
					// the category count rather than the series count.
					var SeriesData = ComponentDataDto.ComponentQuery.Where(e => e[1] != null).GroupBy(c => c[1].ToString());

					if (SeriesData != null && ChartData.Categories.Count() <= int.Parse(_config["SeriesCount"]))
					{
						validSeriesCount = true;

						if (CurrentMode >= 0)
						{
							// Mode 0 reads column 3, mode 1 column 4, and so on, one value column
							// per switch option.
							var firstSelectedIndex = CurrentMode + 3;

							foreach (var SerData in SeriesData)
							{
								var series = new SplitPackedBubbleChartSeries
								{
									Name = SerData.Key.ToString(),
									data = new List<SplitPackedBubbleChartSeriesData>(),

								};
								FillSeriesData(series, firstSelectedIndex, SerData);

								ChartData.ChartSeries.Add(series);
							}

						}
					}
					else
					{
						validSeriesCount = false;
					}
				}
			}
		}
		catch (Exception ex)
		{
			Console.WriteLine(ex);
		}
	}

    /// <summary>
    /// Adds one point per category, using the first row in the group whose column 2 (column 1 in
    /// one-axis mode) equals that category. Categories with no such row get no point.
    /// </summary>
    private void FillSeriesData(SplitPackedBubbleChartSeries series,int firstSelectedIndex, IGrouping<object, object[]> seriesWithData)
    {
		try
		{
			// A null column 2 is grouped under an empty key. One-axis rows, whose column 2 holds the
			// marker, are grouped by their column 1 category.
			var seriesData = seriesWithData.ToList().GroupBy(row => (row[2]?.ToString() == "OneAxisMode" ? row[1] : row[2])?.ToString() ?? "").ToList();
			// Walking categories rather than rows keeps points in category order and takes only
			// the first matching row; two rows for category X give one bubble, from the first.
			foreach (var category in ChartData.Categories)
				{

					var seriesForCategory = seriesData.FirstOrDefault(x => x.Key == category)?.ToList().FirstOrDefault();

					if (seriesForCategory != null)
					{
						// The color column sits after the value columns: colorindex 2 with three
						// options reads column 2 + 3 - 1 = 4. Each matched category overwrites
						// series.color, so the last one wins.
						if (ComponentDataDto.ComponentConfiguration.colorindex != null)
						{
							series.color = seriesForCategory[(int)ComponentDataDto.ComponentConfiguration.colorindex + GetModesData().Options.Count - 1].ToString();
						}
						var newSeries = new SplitPackedBubbleChartSeriesData
						{
							value = double.Parse(Convert.ToString(seriesForCategory[firstSelectedIndex] ?? "0", CultureInfo.InvariantCulture), CultureInfo.InvariantCulture),
							Name = category,
						};
					// Skips a point whose name and value match one already added, which only
					// happens when the category list repeats a name.
					if(!series.data.Any(x => x.value == newSeries.value && x.Name == newSeries.Name))
					{
						series.data.Add(newSeries);
					}
				}

			}
		}
		catch (Exception ex)
		{
			Console.WriteLine(ex);
			// Unlike PrepareData, failures here are also shown to the user through the cascaded
			// ShowMessage.
			ShowMessage(UiMessageLevelEnumDto.Error, ex.Message, null);

		}
	}
    #endregion


    #region Public Methods
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Usage", "BL0005:Component parameter should not be set outside of its component.", Justification = "<Pending>")]
	public override async Task SetChartData(ComponentDataDtoUI data, List<FilterValueDto> FilterList = null)
	{
		ComponentDataDto = data;
		StateHasChanged();


		// The module path is fixed under the component library's static content; each call imports
		// it again.
		module = await _js.InvokeAsync<IJSObjectReference>("import", $"/_content/Stingray.Dashboard.Components/ChartJs/SplitPackedBubbleChart.js");

		filterList = FilterList;

		dotNetHelper = DotNetObjectReference.Create(this);

		// Registers this component under its UniqueId so script callbacks such as PointClickEvent
		// reach the right chart.
		await _js.InvokeVoidAsync("DotNetHelper.setDotNetHelper", dotNetHelper, UniqueId.ToString());

		ComponentDataDto = data;

		await PrepareData();

		var jsonOptions = JsonConvert.SerializeObject(ChartData);

		var ss = data.ComponentConfigurationAsJson;

		try
		{
			// Script failures are only logged; the final StateHasChanged still re-renders, showing
			// the too-large message if validSeriesCount was cleared.
			await module.InvokeVoidAsync("createLinechart",
				data.ComponentConfigurationObject,
				jsonOptions,
				ComponentDataDto.Id.ToString(),
				UniqueId, PreviewUniqeId,
				ComponentDataDto.Name,
				ComponentDataDto.Colors,
				ComponentDataDto.FirstXAxisLabel,
				ComponentDataDto.SecondXAxisLabel,
				ComponentDataDto.YAxisLabel,
				ComponentDataDto.Title,
				ComponentDataDto.Subtitle);
		}
		catch (Exception ex)
		{
			Console.WriteLine(ex);
		}

		StateHasChanged();
	}

	
	/// <summary>
	/// Same steps as SetChartData but reuses the stored ComponentDataDto, so SetChartData must have
	/// run first; only CurrentMode changes before the rebuild.
	/// </summary>
	public override async Task SetCurrentMode(int mode)
	{
		StateHasChanged();

		module = await _js.InvokeAsync<IJSObjectReference>("import", $"/_content/Stingray.Dashboard.Components/ChartJs/SplitPackedBubbleChart.js");

		dotNetHelper = DotNetObjectReference.Create(this);

		await _js.InvokeVoidAsync("DotNetHelper.setDotNetHelper", dotNetHelper, UniqueId.ToString());

		// Set before PrepareData, which reads it to pick the value column.
		CurrentMode = mode;

		await PrepareData();

		var jsonOptions = JsonConvert.SerializeObject(ChartData);
		try
		{
			await module.InvokeVoidAsync("createLinechart",
				ComponentDataDto.ComponentConfigurationObject,
				jsonOptions,
				ComponentDataDto.Id.ToString(),
				UniqueId.ToString(),
				PreviewUniqeId,
				ComponentDataDto.Name,
				ComponentDataDto.Colors,
				ComponentDataDto.FirstXAxisLabel,
				ComponentDataDto.SecondXAxisLabel,
				ComponentDataDto.YAxisLabel,
				ComponentDataDto.Title,
				ComponentDataDto.Subtitle);
		}
		catch (Exception ex)
		{
			Console.WriteLine(ex);
		}
		StateHasChanged();
	}

	#endregion
}
