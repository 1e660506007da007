// A stand-in for SQL Server for this project's tests and local runs, not SQL Server:
// `dotnet run --project stubs/SqlServer -- --port 14330 --database <file>` serves a SQLite file over TDS on 127.0.0.1.
using SqlServerStandIn;

int port = 14330;
string database = "dashboard-sqlserver.db";
for (int i = 0; i + 1 < args.Length; i += 2)
{
    if (args[i] == "--port") port = int.Parse(args[i + 1]);
    else if (args[i] == "--database") database = args[i + 1];
}

using var server = new TdsServer(port, database).Start();
Console.WriteLine($"SQL Server stand-in on 127.0.0.1:{server.Port}, data in {Path.GetFullPath(database)}");
var stop = new ManualResetEventSlim();
Console.CancelKeyPress += (_, e) => { e.Cancel = true; stop.Set(); };
AppDomain.CurrentDomain.ProcessExit += (_, _) => stop.Set();
stop.Wait();
