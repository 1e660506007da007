/*
 * Returns an uploaded file's id, its parsed header columns, and preview rows as lists of strings.
 */
using System.Collections.Generic;

namespace Dashboard.Dto.DynamicStream
{
    public class StreamFilePreviewDto
    {
        public string FileId { get; set; }
        public List<TableColumnsDto> Header { get; set; }
        public List<List<string>> PreviewData { get; set; }
    }
}
