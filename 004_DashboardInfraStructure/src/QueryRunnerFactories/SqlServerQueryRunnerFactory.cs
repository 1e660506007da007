/*
 * Produces a SqlServerQueryRunner for SQL Server data sources: AppliesTo accepts only
 * DataSourceEnum.SqlServer, and each Create call builds a fresh runner that reuses the logger
 * given to this factory.
 */
using Dashboard.Domain.Interfaces.Factories;
using Dashboard.Domain.Interfaces.Resolvers;
using Dashboard.Domain.Models.Enums;
using Dashboard.InfraStructure.QueryRunners;
using Microsoft.Extensions.Logging;

namespace Dashboard.InfraStructure.QueryRunnerFactories;

public class SqlServerQueryRunnerFactory : IQueryRunnerFactory
{
    private ILogger<SqlServerQueryRunner> _logger;

    public SqlServerQueryRunnerFactory(ILogger<SqlServerQueryRunner> logger)
    {
        _logger = logger;
    }

    public IQueryRunner Create()
    {
        return new SqlServerQueryRunner(_logger);
    }

    public bool AppliesTo(DataSourceEnum type)
    {
        return type == DataSourceEnum.SqlServer;
    }
}
