/*
 * Supported database kinds, used as the key for IQueryRunnerStrategy; values start at 1.
 */
namespace Dashboard.Domain.Models.Enums
{
    public enum DataSourceEnum
    {
        SqlServer = 1,
        Oracle = 2
    }
}
