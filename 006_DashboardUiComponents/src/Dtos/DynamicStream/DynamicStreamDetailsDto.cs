/*
 * Extends a stream's basic data with its measure, date-dimension and dimension columns, each held
 * as a list of ColumnFieldDto.
 */
using System.Collections.Generic;
namespace Dashboard.UiComponents.Dtos.DynamicStream
{
    public class DynamicStreamDetailsDto : DynamicStreamDto
    {
        public List<ColumnFieldDto> Measures { get; set; }

        public List<ColumnFieldDto> DateDimensions { get; set; }

        public List<ColumnFieldDto> Dimensions { get; set; }
    }
}
