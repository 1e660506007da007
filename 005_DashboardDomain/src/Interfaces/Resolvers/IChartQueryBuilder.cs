/*
 * Contract that turns a QueryBuilderDto into a query string; IChartBuilderStrategy supplies
 * implementations per chart type.
 */
using Dashboard.Domain.Resolvers.ChartBuilderResolvers;

namespace Dashboard.Domain.Interfaces.Resolvers
{
    public interface IChartQueryBuilder
    {
        public string GenerateQuery(QueryBuilderDto QueryBuilderDto);
    }
}
