/*
 * Names a stream to open for analysis, by its id and display name.
 */
using System;

namespace Dashboard.Dto.DynamicStream
{
    public record OpenStreamAnalysisDto(Guid StreamId, string StreamName);
}
