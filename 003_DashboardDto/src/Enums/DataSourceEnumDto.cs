/*
 * Supported database sources, numbered from one, so zero matches neither.
 */
namespace Dashboard.Dto.Enums;

public enum DataSourceEnumDto
{
    SqlServer =1,
    Oracle = 2
}
