/*
 * Wires the dashboard UI library into dependency injection. It covers optional Syncfusion setup,
 * the transient consumers, MudBlazor and local storage services, a fallback string localizer, and
 * a typed HttpClient for DashboardService whose base address is the given URI.
 */
using Blazored.LocalStorage;
using Dashboard.UiComponents.APIClients;
using Dashboard.UiComponents.Consumers;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using Microsoft.Extensions.Localization;
using MudBlazor.Services;
using Syncfusion.Blazor;
using System.Runtime.CompilerServices;

namespace Dashboard.UiComponents.Extenstions
{
	public static class ApplicationExtensions
	{
		/// <summary>
		/// The Syncfusion licence is registered before AddSyncfusionBlazor. Both steps are skipped
		/// when AddSyncfusion_Di is false, and SyncfusionLicense is then unused.
		/// </summary>
		public static IServiceCollection AddDashboardConsumers(this IServiceCollection service, Uri ClientAddress, bool AddSyncfusion_Di, string SyncfusionLicense)
		{
			if (AddSyncfusion_Di)
			{
				Syncfusion.Licensing.SyncfusionLicenseProvider.RegisterLicense(SyncfusionLicense);
				service.AddSyncfusionBlazor();
			}

			service.AddTransient<ControlConsumer>();
			service.AddTransient<SavedFilterConsumer>();
			service.AddTransient<ComponentConsumer>();
			service.AddTransient<StreamAnalysisConsumer>();
			service.AddTransient<StreamConsumer>();
			service.AddTransient<FilterConsumer>();
			service.AddTransient<DashboardConsumer>();

			service.AddMudBlazorKeyInterceptor();
			service.AddMudServices();
			service.AddBlazoredLocalStorage();
			// TryAdd keeps any IStringLocalizer<> the host registered earlier; only when none
			// exists is TempStringLocalizer used.
			service.TryAddTransient(typeof(IStringLocalizer<>), typeof(TempStringLocalizer<>));
			service.AddHttpClient<DashboardService>(client => client.BaseAddress = ClientAddress);
			return service;
		}
		/// <summary>
		/// Fallback localizer: each lookup returns the key itself and ignores any arguments, so
		/// loc["Save"] gives "Save". GetAllStrings yields an empty list.
		/// </summary>
		public class TempStringLocalizer<T> : IStringLocalizer<T>
		{
			public IEnumerable<LocalizedString> GetAllStrings(bool includeParentCultures)
			{
                return new List<LocalizedString>(); ;
			}

			public LocalizedString this[string name]
			{
				get
				{
					return new LocalizedString(name, name); // just return the key
				}
			}

			public LocalizedString this[string name, params object[] arguments]
			{
				get
				{
					return new LocalizedString(name, name); // just return the key
				}
			}
		}
	}
}
