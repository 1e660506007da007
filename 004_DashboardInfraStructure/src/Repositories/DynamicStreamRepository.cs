/*
 * Reads and writes DynamicStream rows and their related columns through the DbContext handed to
 * the constructor. Most reads either load a stream with its data source, filters, dimensions (with
 * child drilldown columns), measures and date dimensions, or skip related data for lighter lists.
 * Some queries use AsNoTracking, so their results are detached from the context. GetById adds a
 * per-instance in-memory cache on top of GetDynamicStreamsByIds and lets only one caller at a time
 * run it. Writes are saved at once, and deleting only flags a row instead of removing it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dashboard.Domain;
using Dashboard.Domain.Interfaces.Repositeries;
using Dashboard.Domain.Models;
using Dashboard.Domain.Models.Filters;
using Dashboard.Infrastructure;
using Microsoft.EntityFrameworkCore;

namespace Dashboard.InfraStructure.Repositories
{
    public class DynamicStreamRepository : IDynamicStreamRepository
    {
        /// <summary>
        /// Set while GetById runs. Other GetById calls on this instance poll every 100 ms until it
        /// clears, so only one of them at a time reads or fills the cache and uses the context. It is
        /// tested and set in one atomic step, so two callers cannot both find it clear.
        /// </summary>
        int _isRunning = 0;
        private EfDashboardDbContext Context { get; set; }
        /// <summary>
        /// Cache keyed by stream id and filled only by GetById. Nothing in this class removes or
        /// refreshes entries, so a cached stream stays as first loaded for the life of the
        /// instance.
        /// </summary>
        Dictionary<Guid, DynamicStream> _DynamicStreams = new();

        public DynamicStreamRepository(DbContext context)
        {
           
            // The cast throws InvalidCastException if the injected context is not an
            // EfDashboardDbContext.
            Context = (EfDashboardDbContext)context;
           
        }

       
        public async Task<DynamicStream> GetById(Guid id)
        {
            // CompareExchange returns the previous value. A result of 1 means another call holds
            // the flag, so this call waits and retries. A result of 0 means this call has just set
            // the flag to 1 and may go on.
            while (Interlocked.CompareExchange(ref _isRunning, 1, 0) == 1)
            {
                await Task.Delay(100);
            }
            try
            {
                if (_DynamicStreams.ContainsKey(id))
                {
                    return _DynamicStreams[id];
                }
                else
                {
                    // Reuses the full-include query with a one-element list. FirstOrDefault yields
                    // null when no row has that id. The entity comes back tracked by the context.
                    var stream = (await GetDynamicStreamsByIds(new List<Guid>() { id })).FirstOrDefault();
                    // Only found streams are cached, so an unknown id goes to the database on
                    // every call.
                    if (stream != null)
                        _DynamicStreams.Add(id, stream);
                    return stream;
                }   
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
            finally
            {
                // Runs on both return and exception, so a failed query does not leave other
                // callers polling forever.
                Interlocked.Exchange(ref _isRunning, 0);
            }
            
          
        }


        public async Task<List<DynamicStream>> GetDynamicStreamsByIds(List<Guid> DynamicStreamsIds)
        {
            // EF turns Contains on the id list into an SQL IN condition. An empty list gives an
            // empty result.
            return await Context.DynamicStreams.Where(x =>
                    DynamicStreamsIds.Contains(x.Id))
                .Include(x => x.DataSource)
                .Include(x => x.Filters)
                .Include(x => x.Dimensions)
                .ThenInclude(x=>x.ChildDrilldownColumns)
                .Include(x => x.Measures)
                .Include(x => x.DateDimensions)
                .ToListAsync();
        }

        public async Task<List<DynamicStream>> GetDynamicStreamsByIdsNoInclude(List<Guid> DynamicStreamsIds)
        {
            // IgnoreAutoIncludes skips navigations configured to load automatically, so only the
            // stream's own columns are returned.
            return await Context.DynamicStreams.Where(x =>
                    DynamicStreamsIds.Contains(x.Id))
               .IgnoreAutoIncludes()
                .ToListAsync();
        }

        public async Task<DynamicStream> GetByIdNoTracking(Guid DynamicStreamsId)
        {
            // The result is detached, so edits to it are not saved by a later SaveChangesAsync
            // unless it is attached again, for example through Update. DataSource and Filters are
            // not loaded. Returns null when no row matches.
            return await Context.DynamicStreams.Where(x => x.Id == DynamicStreamsId).AsNoTracking()
                .Include(x => x.Dimensions)
                .ThenInclude(x=>x.ChildDrilldownColumns)
                .Include(x => x.Measures)
                .Include(x => x.DateDimensions).FirstOrDefaultAsync();
        }
        public async Task<DynamicStream> GetDynamicStreamsMeasuresAndDimensionsById(Guid id)
        {
            // Returns a tracked stream with all related data, or null when the id is not found.
            return await Context.DynamicStreams
                .Include(x => x.DataSource)
                .Include(x => x.Filters)
                .Include(x => x.Dimensions)
                .ThenInclude(x=>x.ChildDrilldownColumns)
                .Include(x => x.Measures)
                .Include(x => x.DateDimensions).Where(x => x.Id == id).FirstOrDefaultAsync();
        }

        public async Task<ColumnField> GetColumnByColumnId(Guid id)
        {
            return await Context.ColumnFields.Where(x => x.Id == id).AsNoTracking().FirstOrDefaultAsync();
        }

        public async Task<bool> Exists(Guid dateModelDynamicStreamsId)
        {
            return await Context.DynamicStreams.AnyAsync(x => x.Id == dateModelDynamicStreamsId);
        }

        public async Task<List<DynamicStream>> All()
        {
            return await Context.DynamicStreams
                .Include(x => x.DataSource)
                .Include(x => x.Filters)
                .Include(x => x.Dimensions)
                .ThenInclude(x=>x.ChildDrilldownColumns)
                .Include(x => x.Measures)
                .Include(x => x.DateDimensions).ToListAsync();
        }

        public async Task<bool> CheckTableNameExistInOtherStreams(string tableName, Guid streamId)
        {
            // Both sides are lowered, so "Sales" matches an existing "SALES". The stream itself
            // and soft-deleted streams are excluded, so renaming a stream to its own name returns
            // false.
            return await Context.DynamicStreams.
                AnyAsync(x => x.TableName.ToLower() == tableName.ToLower() && x.Id != streamId && x.IsDeleted == false);
        }

        public async Task Insert(DynamicStream DynamicStreams)
        {
          await Context.DynamicStreams.AddAsync(DynamicStreams);
          await Context.SaveChangesAsync();
        }

        public async Task<bool> DeleteById(Guid id)
        {
            // The entity is tracked, so setting the flags below and saving issues an UPDATE rather
            // than a DELETE. A missing id returns false without saving anything.
            var stream = await Context.DynamicStreams.FirstOrDefaultAsync(x => x.Id == id);
            if (stream == null)
            {
                return false;
            }
            stream.IsDeleted = true;
            stream.DeletedDate = DateTime.Now;
            await Context.SaveChangesAsync();
            return true;
        }

        public async Task<bool> Update(DynamicStream newDynamicStreams)
        {
            // Update attaches the stream and the entities reachable from it, and marks them for
            // saving. The method returns true whenever SaveChangesAsync does not throw.
            Context.DynamicStreams.Update(newDynamicStreams);
     await       Context.SaveChangesAsync();
            return true;
        }

        public async Task<bool> UpdateAll(List<DynamicStream> newDynamicStreams)
        {
            // Same as Update, but for a list of streams saved in one SaveChangesAsync call.
            Context.DynamicStreams.UpdateRange(newDynamicStreams);
            await Context.SaveChangesAsync();
            return true;
        }

        public async Task<DynamicStream> GetStreamsByTableName(string tableName)
        {
           // Unlike CheckTableNameExistInOtherStreams, this match is case-sensitive as written and
           // does not skip soft-deleted streams. When several streams share a table name, the
           // first row returned is used.
           return await Context.DynamicStreams.Where(x => x.TableName == tableName)
               .AsNoTracking()
               .Include(x => x.Dimensions)
               .ThenInclude(x=>x.ChildDrilldownColumns)
               .Include(x => x.Measures)
               .Include(x => x.DateDimensions)
               .FirstOrDefaultAsync();
        }

        public async Task<List<DynamicStream>> FindBy(
            System.Linq.Expressions.Expression<Func<DynamicStream, bool>> predicate)
        {
            // EF translates the caller's expression to SQL. Results are tracked and have no
            // explicit includes.
            return await Context.DynamicStreams.Where(predicate).ToListAsync();
        }


        public async Task<List<DynamicStream>> AllStreamsWithAttributesAndDateDimensionsMinimal()
        {
            // Lists non-deleted streams detached from the context, loading only their date
            // dimensions.
            return await Context.DynamicStreams.Where(x => x.IsDeleted == false).IgnoreAutoIncludes()
             
                .Include(x => x.DateDimensions)
                .AsNoTracking()
                .ToListAsync();
        }

        public async Task<List<DynamicStream>> AllStreamsOnlyMinimal()
        {
            return await Context.DynamicStreams.Where(x => x.IsDeleted == false).IgnoreAutoIncludes()
            
                .AsNoTracking()
                .ToListAsync();
        }
        /// <summary>
        /// Builds the same query as GetDynamicStreamsMeasuresAndDimensionsById.
        /// </summary>
        public async Task<DynamicStream> GetDynamicStreamMeasuresAndDimensionsById(Guid id)
        {
            return await Context.DynamicStreams
                .Include(x => x.DataSource)
                .Include(x => x.Filters)
                .Include(x => x.Dimensions)
                .ThenInclude(x=>x.ChildDrilldownColumns)
                .Include(x => x.Measures)
                .Include(x => x.DateDimensions)
                .Where(x => x.Id == id)
                
                .FirstOrDefaultAsync();
        }
    }
}
