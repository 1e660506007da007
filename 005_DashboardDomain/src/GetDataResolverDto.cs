/*
 * Carries what a data resolver needs to fetch a component's data. That is the component, the
 * chosen filter values, an archiving flag, an optional control id, a unit value, sort and paging
 * settings, and an optional advanced filter. Three constructors cover the full, unit-only and
 * minimal calls. Every property except AdvancedFilter can only be set through them.
 */
using Dashboard.Domain.Interfaces;
using Dashboard.Dto.Filters;
using System.Collections.Generic;
using System.Data.SqlTypes;

namespace Dashboard.Domain
{
    public class GetDataResolverDto
    {
        /// <summary>
        /// The only constructor that sets SortedColumn, SortedDir, PageNumber and PageSize. It
        /// passes them through unchanged.
        /// </summary>
        public GetDataResolverDto(IDataComponent item, List<FilterValueDto> filters, bool isArchiving, int? oracleControlId, string unitValue,
            string sortedColumn, string sortedDir, int? pageNumber, int? pageSize, Dto.Filters.AdvancedFilters.AdvancedFilterDto? advancedFilter = null)
        {
            Item = item;
            Filters = filters;
            IsArchiving = isArchiving;
            OracleControlId = oracleControlId;
            UnitValue = unitValue;
            SortedColumn = sortedColumn;
            SortedDir = sortedDir;
            PageNumber = pageNumber;
            PageSize = pageSize;
            AdvancedFilter = advancedFilter;
        }

        /// <summary>
        /// Sort and paging properties stay null with this form.
        /// </summary>
        public GetDataResolverDto(IDataComponent item, List<FilterValueDto> filters, bool isArchiving, int? oracleControlId, string unitValue, Dto.Filters.AdvancedFilters.AdvancedFilterDto? advancedFilter = null)
        {
            Item = item;
            Filters = filters;
            IsArchiving = isArchiving;
            OracleControlId = oracleControlId;
            UnitValue = unitValue;
            AdvancedFilter = advancedFilter;
        }

        /// <summary>
        /// Minimal form: UnitValue, sort and paging properties all stay null.
        /// </summary>
        public GetDataResolverDto(IDataComponent item, List<FilterValueDto> filters, bool isArchiving, int? oracleControlId, Dto.Filters.AdvancedFilters.AdvancedFilterDto? advancedFilter = null)
        {
            Item = item;
            Filters = filters;
            IsArchiving = isArchiving;
            OracleControlId = oracleControlId;
            AdvancedFilter = advancedFilter;
        }

        /// <summary>
        /// Unlike the others, this property has a public setter, so it can be replaced after
        /// construction.
        /// </summary>
        public Dto.Filters.AdvancedFilters.AdvancedFilterDto? AdvancedFilter { get; set; }
        public IDataComponent Item { get; private set; }
        public List<FilterValueDto> Filters { get; private set; }
        public bool IsArchiving { get; private set; }
        public int? OracleControlId { get; private set; }
        public string UnitValue { get; private set; }
        public string SortedColumn { get; private set; }
        public string SortedDir { get; private set; }
        public int? PageNumber { get; private set; }
        public int? PageSize { get; private set; }
    }
}
