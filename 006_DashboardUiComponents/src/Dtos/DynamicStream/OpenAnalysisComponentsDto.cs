/*
 * Immutable pair of a stream id and the analysis component ids to open for it.
 */
using System;
using System.Collections.Generic;

namespace Dashboard.UiComponents.Dtos.DynamicStream;

public record OpenAnalysisComponentsDto(Guid StreamId, IEnumerable<Guid> AnalysisComponentsIds);
