/*
 * Carries what a caller asks of one component's data: filter values and an optional advanced
 * filter, sorting, paging, hidden columns and export details such as the sheet name.
 */
using Dashboard.Dto.Filters;
using Dashboard.Dto.Filters.AdvancedFilters;

using System;
using System.Collections.Generic;

namespace Dashboard.Dto.DataRequest
{
    public class DataComponentRequestDto
    {
        public List<FilterValueDto> FilterValues { get; set; }
        public AdvancedFilterDto? AdvancedFilter { get; set; }
        public Guid ComponentId { get; set; }
        public Guid controlId { get; set; }
        public bool IsArchiving { get; set; }
        public int OracleControlId { get; set; }
        public string UnitValue { get; set; }
        public string SortedColumn { get; set; }
        public string SortedDir { get; set; }
        public bool headers { get; set; }
        public int PageNumber { get; set; }
        /// <summary>
        /// Defaults to 100 rows per page when the caller leaves it out, while PageNumber has no
        /// default and starts at 0.
        /// </summary>
        public int PageSize { get; set; } = 100;
        public List<int> HiddenColumns { get; set; }
        public string SheetName { get; set; }
        public int Status { get; set; } = 0;
        public Guid UserId { get; set; }
        public string JsonFilter { get; set; }
        public bool DownloadAnyway { get; set; }
    }
}
