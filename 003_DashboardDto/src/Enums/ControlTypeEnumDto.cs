/*
 * Two control kinds with explicit, non-consecutive values nine and sixteen.
 */
namespace Dashboard.Dto.Enums;

public enum ControlTypeEnumDto
{
    Dashboard = 9,
    Template = 16,
}
