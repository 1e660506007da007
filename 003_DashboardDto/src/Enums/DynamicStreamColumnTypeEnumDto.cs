/*
 * Roles a stream column plays. Measure is zero, so it is the default.
 */
namespace Dashboard.Dto.Enums;
public enum DynamicStreamColumnTypeEnumDto
{
    Measure = 0,
    Dimension = 1,
    DateDimension = 2,
}
