/*
 * Factory returning the IQueryRunner for a data source, either SqlServer or Oracle.
 */
using Dashboard.Domain.Interfaces.Resolvers;
using Dashboard.Domain.Models.Enums;

namespace Dashboard.Domain.Interfaces.Strategies
{
    public interface IQueryRunnerStrategy
    {
        public IQueryRunner Create(DataSourceEnum type);
    }
}
