using System.Net.Http.Headers;
using System.Text;
using Dashboard.Domain.Models;
using Dashboard.Dto.ApiResponse;
using Dashboard.Infrastructure;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Data.SqlClient;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;
using SqlServerStandIn;

// Program sets the process-wide Domain.StaticData at start, so hosts must not overlap.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Dashboard.Tests;

/// <summary>
/// The real API over a fresh SQLite store, with its seeded SQL Server data source pointed at an
/// in-process SQL Server stand-in on a free port.
/// </summary>
public class ApiFactory : WebApplicationFactory<Program>
{
    public static readonly Guid SqlServerDataSourceId = Guid.Parse("6f1c2a3e-0000-4000-8000-000000000010");
    /// <summary>
    /// The id sent as ControlID on chart requests and expected back as the analysis control.
    /// </summary>
    public static readonly Guid CommonControlId = Guid.Parse("6f1c2a3e-0000-4000-8000-000000000001");
    public readonly string Folder = Directory.CreateTempSubdirectory("dashboard-tests").FullName;
    private TdsServer _sqlServer;

    public string SqlServerConnectionString => $"Server=127.0.0.1,{_sqlServer.Port};Database=dashboard;User Id=sa;Password=standin;Encrypt=false";

    protected override void ConfigureWebHost(IWebHostBuilder builder)
    {
        _sqlServer = new TdsServer(0, Path.Combine(Folder, "sqlserver.db")).Start();
        builder.UseSetting("ConnectionStrings:Dashboard", $"Data Source={Path.Combine(Folder, "dashboard.db")}");
        builder.UseSetting("UploadFolder", Path.Combine(Folder, "uploads"));
        builder.UseSetting("DataSources:0:ConnectionString", SqlServerConnectionString);
    }

    /// <summary>
    /// A new table made by <paramref name="createAndInsert"/> ({0} is its name) in the stand-in, and
    /// the stream over it (with <paramref name="stream"/>'s columns) in the store.
    /// </summary>
    public async Task<DynamicStream> NewStream(string createAndInsert, DynamicStream stream = null, params object[] rows)
    {
        var table = "Sales" + Guid.NewGuid().ToString("N")[..8];
        await using (var connection = new SqlConnection(SqlServerConnectionString))
        {
            await connection.OpenAsync();
            // string.Format fills {0}, so any literal brace in the SQL would need doubling.
            await new SqlCommand(string.Format(createAndInsert, table), connection).ExecuteNonQueryAsync();
        }
        stream ??= new DynamicStream();
        (stream.Id, stream.TableName, stream.StreamNameEn, stream.StreamNameAr, stream.TableShortName, stream.DataSourceId) = (Guid.NewGuid(), table, table, table, "S", SqlServerDataSourceId);
        using var scope = Services.CreateScope();
        var context = scope.ServiceProvider.GetRequiredService<EfDashboardDbContext>();
        context.Add(stream);
        // Extra entities, such as filters or control filter links, are saved in the same
        // SaveChanges as the stream.
        context.AddRange(rows);
        await context.SaveChangesAsync();
        return stream;
    }

    public HttpClient ClientFor(Guid userId)
    {
        var client = CreateClient();
        // The bearer token is just the user id, so each Guid acts as a distinct user.
        client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", userId.ToString());
        return client;
    }

    protected override void Dispose(bool disposing)
    {
        base.Dispose(disposing);
        _sqlServer?.Dispose();
    }
}

public static class ApiClientExtensions
{
    /// <summary>
    /// The body is read whatever the status code, so an error answer can be parsed as ApiErrorDto.
    /// </summary>
    public static async Task<CommonApiResponse<T>> Read<T>(this Task<HttpResponseMessage> response) where T : class
        => JsonConvert.DeserializeObject<CommonApiResponse<T>>(await (await response).Content.ReadAsStringAsync());

    public static Task<HttpResponseMessage> PostJson(this HttpClient client, string url, object body)
        => client.PostAsync(url, new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json"));
}
