/*
 * Composes the dashboard API host. It registers MVC with the response-wrapping filter, MediatR and
 * FluentValidation over the service assembly, an EF Core SQLite store, caching, and the factory
 * sets behind the query-runner, chart-builder, data-resolver and filter strategies. After the
 * build, several singletons are copied into StaticData, and an empty database is seeded with the
 * configured data sources and a Common template control. The middleware turns exceptions and
 * bodyless error statuses into the same CommonApiResponse error shape. Controller endpoints then
 * require the default authorization policy behind the bearer scheme.
 */
using Dashboard.Api;
using Dashboard.Api.Pipeline;
using Dashboard.Domain;
using Dashboard.Domain.Factories.ChartBuilderFactories;
using Dashboard.Domain.Factories.DataResolverFactories;
using Dashboard.Domain.Factories.FilterTypeQueryFactories;
using Dashboard.Domain.Factories.FilterTypeValueFactories;
using Dashboard.Domain.Interfaces;
using Dashboard.Domain.Interfaces.Factories;
using Dashboard.Domain.Interfaces.Repositeries;
using Dashboard.Domain.Interfaces.Resolvers;
using Dashboard.Domain.Interfaces.Strategies;
using Dashboard.Domain.Models;
using Dashboard.Domain.Models.Controls;
using Dashboard.Domain.Models.Enums;
using Dashboard.Domain.Resolvers;
using Dashboard.Domain.Strategies;
using Dashboard.Dto.ApiResponse;
using Dashboard.Infrastructure;
using Dashboard.InfraStructure.QueryRunnerFactories;
using Dashboard.InfraStructure.Repositories;
using Dashboard.Service.SavedFilters.Commands.AddSavedFilter;
using FluentValidation;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Http.Features;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Options;
using SignIn;

var builder = WebApplication.CreateBuilder(args);
var services = builder.Services;
// The assembly holding AddSavedFilterCommand is scanned below, so handlers and validators placed
// in it are registered without being listed here.
var serviceAssembly = typeof(AddSavedFilterCommand).Assembly;

// Model-binding failures bypass the wrapping filter: they return a 400 whose body joins every
// model-state error message with single spaces.
services.AddControllers(o => o.Filters.Add<CommonApiResponseFilter>()).AddNewtonsoftJson()
    .ConfigureApiBehaviorOptions(o => o.InvalidModelStateResponseFactory = context => new BadRequestObjectResult(
        CommonApiResponse<ApiErrorDto>.CreateError(string.Join(" ", context.ModelState.Values.SelectMany(x => x.Errors).Select(x => x.ErrorMessage)))));
// Both the multipart limit and Kestrel's body limit are 500 × 1024 × 1024 = 524,288,000 bytes.
// Both apply, so the smaller one would cap uploads.
services.Configure<FormOptions>(o => o.MultipartBodyLengthLimit = 500L * 1024 * 1024);
builder.WebHost.ConfigureKestrel(o => o.Limits.MaxRequestBodySize = 500L * 1024 * 1024);
services.AddLocalization();
services.AddMediatR(c => c.RegisterServicesFromAssembly(serviceAssembly).AddOpenBehavior(typeof(ValidationBehavior<,>)));
services.AddValidatorsFromAssembly(serviceAssembly);
services.AddHttpContextAccessor();

services.Configure<DashboardSettings>(builder.Configuration.GetSection("Dashboard"));
services.Configure<CacheSettings>(builder.Configuration.GetSection("Cache"));
services.AddDbContext<EfDashboardDbContext>(o => o.UseSqlite(builder.Configuration.GetConnectionString("Dashboard")));
// The factory returns the context already resolved in the same scope, so code asking for DbContext
// shares one instance per request with the repositories.
services.AddScoped<DbContext>(sp => sp.GetRequiredService<EfDashboardDbContext>());
services.AddScoped(typeof(IRepository<>), typeof(EfRepository<>));
services.AddScoped<IDynamicStreamRepository, DynamicStreamRepository>();
services.AddScoped<IControlRepository, ControlRepository>();
services.AddScoped<IFilterRepository, FilterRepository>();
services.AddMemoryCache();
services.AddSingleton<ICacheService, MemoryCacheService>();

services.AddSingleton<IQueryRunnerStrategy, QueryRunnerStrategy>();
// Both factories share one interface. IEnumerable<IQueryRunnerFactory> yields them in this order,
// while a single IQueryRunnerFactory resolves to the last, the Oracle one.
services.AddSingleton<IQueryRunnerFactory, SqlServerQueryRunnerFactory>();
services.AddSingleton<IQueryRunnerFactory, OracleQueryRunnerFactory>();
services.AddSingleton<IChartBuilderStrategy, ChartBuilderStrategy>();
// A chart factory left out of this list is not among the IChartBuilderFactory services.
foreach (var factory in new[] { typeof(ColumnChartBuilderResolverFactory), typeof(ColumnWithLineChartBuilderResolverFactory),
             typeof(DonutChartBuilderResolverFactory), typeof(HeatmapChartBuilderResolverFactory), typeof(LineChartBuilderResolverFactory),
             typeof(PieChartBuilderResolverFactory), typeof(SankeyDiagramBuilderResolverFactory),
             typeof(SplitPackedBubbleChartBuilderResolverFactory), typeof(StackedChartBuilderResolverFactory) })
    services.AddSingleton(typeof(IChartBuilderFactory), factory);
// Data resolvers are scoped, so they can take the scoped repositories and DbContext, which the
// singleton sets around them cannot take directly.
services.AddScoped<IDataResolverStrategy, DataResolverStrategy>();
services.AddScoped<IDataResolverFactory, ChartDataResolverFactory>();
services.AddScoped<IDataResolverFactory, FilterQueryResolverFactory>();
services.AddScoped<IFilterResolver, FilterResolver>();
services.AddSingleton<IFilterTypeQueryResolverStrategy, FilterTypeQueryResolverStrategy>();
foreach (var factory in new[] { typeof(NewTextFilterTypeQueryResolverFactory), typeof(NewDateFilterTypeQueryResolverFactory),
             typeof(NewMultiFilterTypeQueryResolverFactory), typeof(TextFilterTypeQueryResolverFactory), typeof(MultiFilterTypeQueryResolverFactory),
             typeof(MultiHavingFilterTypeQueryResolverFactory), typeof(OtherFilterTypeQueryResolverFactory) })
    services.AddSingleton(typeof(IFilterTypeQueryResolverFactory), factory);
services.AddSingleton<IFilterTypeValueResolverStrategy, FilterTypeValueResolverStrategy>();
foreach (var factory in new[] { typeof(MultiFilterTypeValueResolverFactory), typeof(AdvancedFilterTypeValueResolverFactory),
             typeof(MultiHavingFilterTypeValueResolverFactory), typeof(NewMultiFilterTypeValueResolverFactory),
             typeof(SelectFilterTypeValueResolverFactory), typeof(OtherFilterTypeValueResolverFactory) })
    services.AddSingleton(typeof(IFilterTypeValueResolverFactory), factory);

// Naming this scheme as the default lets authentication and RequireAuthorization run through the
// bearer handler without naming it again.
services.AddAuthentication(BearerGuidAuthenticationHandler.SchemeName)
    .AddScheme<AuthenticationSchemeOptions, BearerGuidAuthenticationHandler>(BearerGuidAuthenticationHandler.SchemeName, null);
services.AddAuthorization();

var app = builder.Build();

// StaticData gets the root provider and eagerly resolved singletons, so anything it resolves comes
// from the root rather than a request scope.
StaticData.Provider = app.Services;
StaticData.ChartBuilderStrategy = app.Services.GetRequiredService<IChartBuilderStrategy>();
StaticData.QueryRunnerStrategy = app.Services.GetRequiredService<IQueryRunnerStrategy>();
StaticData.DashboardSettings = app.Services.GetRequiredService<IOptions<DashboardSettings>>();

// Seeding needs its own scope because the DbContext is registered as scoped.
using (var scope = app.Services.CreateScope())
{
    var context = scope.ServiceProvider.GetRequiredService<EfDashboardDbContext>();
    // EnsureCreated builds the schema from the model when the database is missing; it applies no
    // migrations.
    context.Database.EnsureCreated();
    // Seeding happens only while DataSources is empty, so restarts add neither the sources nor the
    // Common control twice.
    if (!context.DataSources.Any())
    {
        // A missing DataSources section gives an empty list, and the Common control is still
        // added.
        var dataSources = builder.Configuration.GetSection("DataSources").Get<List<DataSource>>() ?? new();
        dataSources.ForEach(x => x.IsActive = true);
        context.DataSources.AddRange(dataSources);
        context.Controls.Add(new Control { Id = StaticData.DashboardSettings.Value.DashboardCommonControl, Name = "Common", Code = "Common", IsActive = true, ControlType = ControlTypeEnum.Template });
        context.SaveChanges();
    }
}

// FluentValidation's ValidationException gives 400 and anything else gives 500. The body carries
// the exception's message, or null when no exception feature is present.
app.UseExceptionHandler(error => error.Run(async context =>
{
    var exception = context.Features.Get<Microsoft.AspNetCore.Diagnostics.IExceptionHandlerFeature>()?.Error;
    context.Response.StatusCode = exception is ValidationException ? StatusCodes.Status400BadRequest : StatusCodes.Status500InternalServerError;
    await context.Response.WriteAsJsonAsync(CommonApiResponse<ApiErrorDto>.CreateError(exception?.Message));
}));
// Bodyless error statuses get a body naming the status: 404 gives "NotFound" and 401 gives
// "Unauthorized". Responses already started or with a set length are left alone.
app.UseStatusCodePages(async status =>
{
    if (!status.HttpContext.Response.HasStarted && status.HttpContext.Response.ContentLength is null)
        await status.HttpContext.Response.WriteAsJsonAsync(CommonApiResponse<ApiErrorDto>.CreateError(
            ((System.Net.HttpStatusCode)status.HttpContext.Response.StatusCode).ToString()));
});
// Authentication runs first so authorization sees the user the bearer handler produced.
app.UseAuthentication();
app.UseAuthorization();
app.MapControllers().RequireAuthorization();
app.Run();

public partial class Program { }
