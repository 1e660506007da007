/*
 * Bundles what a component data request sends: filter values or an advanced filter, the component
 * and control ids, paging, sorting, hidden columns and export options such as the sheet name.
 */
using Dashboard.UiComponents.Dtos.Filters;
using Dashboard.UiComponents.Dtos.Filters.AdvancedFilters;
using System;
using System.Collections.Generic;

namespace Dashboard.UiComponents.Dtos.DataRequest
{
    public class DataComponentRequestDto
    {
        public List<FilterValueDto> FilterValues { get; set; }

        public AdvancedFilterDto AdvancedFilter { get; set; }
        public Guid ComponentId { get; set; }

        public Guid controlId { get; set; }
        public bool IsArchiving { get; set; }
        public int OracleControlId { get; set; }

        /// <summary>
        /// Defaults to 100 rows when the caller does not set it; PageNumber has no default and
        /// starts at zero.
        /// </summary>
        public int PageSize { get; set; } = 100;

        public string UnitValue { get; set; }

        public string SortedColumn { get; set; }
        public string SortedDir { get; set; }

        public bool headers { get; set; }

        public int PageNumber { get; set; }

        public List<int> HiddenColumns { get; set; }

        public string SheetName { get; set; }

        public int Status { get; set; }

        public Guid UserId { get; set; }

        public string JsonFilter { get; set; }

        public bool DownloadAnyway { get; set; }
    }

}
