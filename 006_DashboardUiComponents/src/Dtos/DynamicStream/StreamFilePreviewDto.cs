/*
 * Preview of an uploaded file: its id, its header columns and rows of cell text, each row a list
 * of strings.
 */
using System.Collections.Generic;

namespace Dashboard.UiComponents.Dtos.DynamicStream;

public class StreamFilePreviewDto
{
    public string FileId { get; set; }

    public List<TableColumnsDto> Header { get; set; }

    public List<List<string>> PreviewData { get; set; }
}
