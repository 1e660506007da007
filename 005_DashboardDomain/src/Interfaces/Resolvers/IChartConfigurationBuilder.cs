/*
 * Contract for chart builders that produce a configuration string without any input.
 */
namespace Dashboard.Domain.Interfaces.Resolvers
{
    public interface IChartConfigurationBuilder
    {
        public string GenerateConfiguration();
    }
}
