/*
 * Classifies a stream column's role; Measure is 0, so it is the default value.
 */
namespace Dashboard.UiComponents.Dtos.Enums
{
    public enum DynamicStreamColumnTypeEnumDto
    {
        Measure = 0,

        Dimension = 1,

        DateDimension = 2
    }
}
