using Dashboard.UiComponents.Extenstions;
using DashboardHost.Components;
using Microsoft.Extensions.FileProviders;

var builder = WebApplication.CreateBuilder(args);
// The library's files under _content/, also when not run as Development.
builder.WebHost.UseStaticWebAssets();
builder.Services.AddRazorComponents().AddInteractiveServerComponents();
// The DashboardResource strings for the components (else they show their keys).
builder.Services.AddLocalization();
builder.Services.AddDashboardConsumers(new Uri(builder.Configuration["DashboardApi"]), true, "");

var app = builder.Build();
app.UseStaticFiles(new StaticFileOptions
{
    FileProvider = new PhysicalFileProvider(Path.Combine(app.Environment.ContentRootPath, "node_modules")),
    RequestPath = "/lib"
});
app.UseAntiforgery();
app.MapStaticAssets();
app.MapRazorComponents<App>().AddInteractiveServerRenderMode();
app.Run();
