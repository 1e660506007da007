// Stand-in for the paid Syncfusion controls, which are not served here.
using Microsoft.Extensions.DependencyInjection;

namespace Syncfusion.Blazor;

public static class SyncfusionBlazorExtensions
{
    /// <summary>
    /// The stand-in controls use no services, so there is nothing to register.
    /// </summary>
    public static IServiceCollection AddSyncfusionBlazor(this IServiceCollection services)
    {
        return services;
    }
}
