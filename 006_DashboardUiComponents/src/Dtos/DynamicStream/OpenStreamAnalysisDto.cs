/*
 * Immutable record naming a stream by id and display name for opening its analysis.
 */
using System;

namespace Dashboard.UiComponents.Dtos.DynamicStream;

public record OpenStreamAnalysisDto(Guid StreamId, string StreamName);
