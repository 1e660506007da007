/*
 * Column alias handling: none, column with alias, or alias alone; None is 0.
 */
namespace Dashboard.Domain.Resolvers.ChartBuilderResolvers
{
    public enum AliasModeEnum
    {
        None = 0,
        WithAlias = 1,
        OnlyAlias = 2
    }
}
