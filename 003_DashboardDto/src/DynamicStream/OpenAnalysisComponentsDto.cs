/*
 * Names a stream and the analysis components to open for it.
 */
using System;
using System.Collections.Generic;

namespace Dashboard.Dto.DynamicStream
{
    public record OpenAnalysisComponentsDto(Guid StreamId, IEnumerable<Guid> AnalysisComponentsIds);
}
