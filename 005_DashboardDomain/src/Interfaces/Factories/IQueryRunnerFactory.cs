/*
 * Contract for a factory that makes an IQueryRunner for the DataSourceEnum value it AppliesTo.
 */
using Dashboard.Domain.Interfaces.Resolvers;
using Dashboard.Domain.Models.Enums;

namespace Dashboard.Domain.Interfaces.Factories;

public interface IQueryRunnerFactory
{
    IQueryRunner Create();
    bool AppliesTo(DataSourceEnum type);
}
