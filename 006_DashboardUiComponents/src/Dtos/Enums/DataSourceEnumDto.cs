/*
 * Identifies the database kind: SqlServer is 1 and Oracle is 2, though Oracle is declared first.
 */
namespace Dashboard.UiComponents.Dtos.Enums
{
    public enum DataSourceEnumDto
    {
        Oracle = 2,
        SqlServer = 1
    }
}
