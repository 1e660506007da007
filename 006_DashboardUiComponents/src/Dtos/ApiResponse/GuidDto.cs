/*
 * Wraps a single Guid so it can be returned as an API payload.
 */
using System;

namespace Dashboard.UiComponents.Dtos.ApiResponse;

public class GuidDto
{
    public Guid Guid { get; set; }
}
