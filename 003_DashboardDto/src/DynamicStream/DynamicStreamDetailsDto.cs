/*
 * Extends the stream description with its columns split into measures, date dimensions and
 * dimensions; equality still goes by Id, as in the base class.
 */
namespace Dashboard.Dto.DynamicStream
{
    public class DynamicStreamDetailsDto : DynamicStreamDto
    {
        public System.Collections.Generic.List<ColumnFieldDto> Measures { get; set; }
        public System.Collections.Generic.List<ColumnFieldDto> DateDimensions { get; set; }
        public System.Collections.Generic.List<ColumnFieldDto> Dimensions { get; set; }
    }
}
