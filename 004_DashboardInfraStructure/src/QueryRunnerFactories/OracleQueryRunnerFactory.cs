/*
 * Produces an OracleQueryRunner for Oracle data sources: AppliesTo accepts only
 * DataSourceEnum.Oracle, and every Create call returns a new runner that shares the logger
 * injected into the factory.
 */
using Dashboard.Domain.Interfaces.Factories;
using Dashboard.Domain.Interfaces.Resolvers;
using Dashboard.Domain.Models.Enums;
using Dashboard.InfraStructure.QueryRunners;
using Microsoft.Extensions.Logging;

namespace Dashboard.InfraStructure.QueryRunnerFactories;

public class OracleQueryRunnerFactory : IQueryRunnerFactory
{
    private readonly ILogger<OracleQueryRunner> _logger;

    public OracleQueryRunnerFactory(ILogger<OracleQueryRunner> logger)
    {
        _logger = logger;
    }

    public IQueryRunner Create()
    {
        return new OracleQueryRunner(_logger);
    }

    public bool AppliesTo(DataSourceEnum type)
    {
        return type == DataSourceEnum.Oracle;
    }
}
