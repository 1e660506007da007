/*
 * Reads and writes dashboard filters and their links to components and controls through an Entity
 * Framework context. A filter's dynamic stream is not joined in the query: it is loaded afterwards
 * through the injected stream repository, and only GetById and GetFilterByIds do this. Reads of
 * component and control links are untracked, while the control lookups by filter id are tracked,
 * so their results can be changed and saved. Inserts and deletes save at once.
 */
using Dashboard.Domain.Interfaces.Repositeries;
using Dashboard.Domain.Models.Components;
using Dashboard.Domain.Models.Controls;
using Dashboard.Domain.Models.Filters;
using Dashboard.Domain.Models.Enums;
using Dashboard.Infrastructure;
using Microsoft.EntityFrameworkCore;

namespace Dashboard.InfraStructure.Repositories
{
    public class FilterRepository : IFilterRepository
    {
        private readonly IDynamicStreamRepository _dynamicStreamRepository;

        public EfDashboardDbContext Context { get; set; }

        public FilterRepository(DbContext context, IDynamicStreamRepository dynamicStreamRepository)
        {
            _dynamicStreamRepository = dynamicStreamRepository;
            // The cast throws InvalidCastException if the injected DbContext is not an
            // EfDashboardDbContext.
            Context = (EfDashboardDbContext)context;
        }

        public async Task<Filter> GetById(Guid filterId)
        {
            var filter = await Context.Filters.Include(x => x.ComponentFilters)
                .Where(x => x.Id == filterId).FirstOrDefaultAsync();

            // An unknown id returns null, and a filter with no DynamicStreamId keeps DynamicStream
            // null, so the stream repository is only called when there is an id to look up.
            if (filter != null && filter.DynamicStreamId != null)
            {
                filter.DynamicStream = await _dynamicStreamRepository.GetById(filter.DynamicStreamId.Value);
            }

            return filter;
        }

        public Task<List<Filter>> GetFiltersByStreamId(Guid streamId)
        {
            // Only stream configuration filters are returned, and their streams are not attached.
            return Context.Filters.Where(x => x.DynamicStreamId == streamId && x.FilterReferenceType == FilterReferenceTypeEnum.StreamConfigurationFilter).ToListAsync();
        }

        public async Task InsertRange(List<Filter> filters)
        {
            await Context.Filters.AddRangeAsync(filters);
            // Saving here commits every pending change tracked by this context, not only the added
            // filters; the same holds for Delete.
            await Context.SaveChangesAsync();
        }

        public async Task Delete(Filter value)
        {
            Context.Filters.Remove(value);
            await Context.SaveChangesAsync();
        }

        public async Task<List<ComponentFilter>> GetComponentFilters(Guid componentId)
        {
            // Untracked, and auto-includes are switched off, so only Filter and FilterQuery are
            // loaded, and edits to the results are not picked up by SaveChangesAsync.
            return await Context.ComponentFilters
               .AsNoTracking()
               .IgnoreAutoIncludes()
               .Where(x => x.ComponentId == componentId)
               .Include(x => x.Filter)
               .Include(x => x.FilterQuery)
               .ToListAsync();
        }

        public async Task<List<ControlFilter>> GetControlFilters(Guid controlId)
        {
            return await Context.ControlFilters
             .AsNoTracking()
             .IgnoreAutoIncludes()
             .Where(x => x.ControlId == controlId)
             .Include(x => x.Filter)
             .Include(x => x.FilterQuery)
             .ToListAsync();
        }

        /// <summary>
        /// The first argument is the filter id and the second the control id. The result is
        /// tracked, with FilterQuery's DataSource loaded, and is null when no link matches.
        /// </summary>
        public async Task<ControlFilter?> GetControlFilterByComponentAndControlId(Guid filterId, Guid id)
        {
            return await Context.ControlFilters
                .Where(x => x.ControlId == id && x.FilterId == filterId)
                .Include(x => x.Filter)
                .Include(x => x.FilterQuery)
                .ThenInclude(x => x.DataSource)
                .FirstOrDefaultAsync();
        }

        public async Task<List<ControlFilter>> GetControlFiltersByControlId(List<Guid> filterIds, Guid id)
        {
            return await Context.ControlFilters
             .Where(x => x.ControlId == id && filterIds.Contains(x.FilterId))
             .Include(x => x.Filter)
             .Include(x => x.FilterQuery)
             .ThenInclude(x => x.DataSource)
             .ToListAsync();
        }

        public async Task<List<Filter>?> GetFilterByIds(List<Guid> filterIds, bool loadDynamicStream = false)
        {
            // Ids with no matching filter are skipped, so the list can be shorter than filterIds,
            // or empty.
            var filters = await Context.Filters.Where(x => filterIds.Contains(x.Id)).ToListAsync();

            if (loadDynamicStream)
            {
                // All stream ids go to one call instead of one per filter. For example, A (stream
                // S1), B (none), C (S1) sends [S1, S1]: A and C get S1 and B stays null. A filter
                // whose stream is not returned also gets null.
                var dynamicStreamIds = filters.Where(x => x.DynamicStreamId != null).Select(x => x.DynamicStreamId.Value).ToList();

                var dynamicStreams = await _dynamicStreamRepository.GetDynamicStreamsByIds(dynamicStreamIds);

                foreach (var filter in filters)
                {
                    if (filter.DynamicStreamId != null)
                    {
                        filter.DynamicStream = dynamicStreams.FirstOrDefault(x => x.Id == filter.DynamicStreamId.Value);
                    }
                }
            }

            return filters;
        }
    }
}
