/*
 * A generic Entity Framework Core repository for any Domain.Entity, wrapping one DbContext and its
 * DbSet for TEntity. Read methods rebuild a query from _baseQueryable into the shared _queryable
 * field and layer includes, filters, ordering, paging and tracking options on it before running it
 * asynchronously. GetAllIncluding reads that field, so each method must reset it before the
 * include step, and options set earlier carry through. Write methods stage adds, updates or
 * removals on the context and then call SaveChangesAsync, which also commits any other changes
 * pending in that context. UpdateNoResult stages an update without saving.
 */
using Dashboard.Domain.Interfaces.Repositeries;
using Dashboard.Dto.Database;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Query;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Microsoft.Data.SqlClient;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore.Metadata;
using System.Linq;
using System.Reflection.Metadata;
#nullable disable
namespace Dashboard.Infrastructure
{
    /// <summary>
    /// TEntity must derive from Domain.Entity, which supplies the Guid Id that the key lookups,
    /// UpdateEntity, UpdateWithCheck and the delete methods compare against.
    /// </summary>
    public class EfRepository<TEntity> : IRepository<TEntity> where TEntity : Domain.Entity
    {
        /// <summary>
        /// _context owns change tracking for every entity this repository loads, attaches or saves;
        /// _dbSet is its set for TEntity, taken once in the constructor.
        /// </summary>
        DbContext _context;
        DbSet<TEntity> _dbSet;
        /// <summary>
        /// Working query rebuilt by each read method. It is first reset from _baseQueryable, and
        /// both GetAllIncluding overloads start from its current value, so IgnoreAutoIncludes,
        /// AsSplitQuery or AsNoTracking applied before an include step are kept.
        /// </summary>
        IQueryable<TEntity> _queryable;
        /// <summary>
        /// Starting point for every query: set to the DbSet in the constructor and not reassigned
        /// afterwards.
        /// </summary>
        IQueryable<TEntity> _baseQueryable;

        public EfRepository(DbContext context)
        {
            _context = context;
            _dbSet = _context.Set<TEntity>();
            _baseQueryable = _dbSet;
        }
        public bool GetDeleted { get; set; }
        public bool GetInActive { get; set; }
        /// <summary>
        /// Read only by FindBy with expression includes, FirstOrDefaultAsNoTracking with a string
        /// include and FirstOrDefaultAsSplitQuery, which then drop navigations configured to
        /// auto-include in the model.
        /// </summary>
        public bool IgnoreAutoIncludes { get; set; }
        public async Task<List<TEntity>> All()
        {
            _queryable = _baseQueryable.AsQueryable();
            // Results are tracked, so later edits to them are written by the next SaveChangesAsync
            // on this context.
            return await _queryable.ToListAsync();
        }
        public async Task<List<TEntity>> AllAsNoTracking()
        {
            _queryable = _baseQueryable.AsQueryable();
            // No-tracking results are not attached to the context; to persist edits to them, pass
            // them to Update or UpdateWithCheck.
            return await _queryable.AsNoTracking().ToListAsync();
        }

        public async Task<List<TEntity>> AllAsNoTracking(string includeProperties)
        {
            _queryable = _baseQueryable.AsQueryable();
            // includeProperties is split on commas; for example "Orders,Orders.Lines" adds two
            // Include paths.
            _queryable = GetAllIncluding(includeProperties);
            return await _queryable.AsNoTracking().ToListAsync();
        }
        
        public async Task<TEntity> FindByKey(Guid id)
        {
            // FindAsync returns an instance the context already tracks with this key without
            // querying, and otherwise queries by primary key. It bypasses _queryable, so no
            // includes apply and the result is tracked.
            return await _dbSet.FindAsync(id);
        }

        public async Task<List<TEntity>> FindBy(Expression<Func<TEntity, Boolean>> predicate)
        {
            _queryable = _baseQueryable.AsQueryable();
            _queryable = _queryable.Where(predicate);
            return await _queryable.ToListAsync();
        }

        public async Task<List<TEntity>> FindBy(Expression<Func<TEntity, Boolean>> predicate, params Expression<Func<TEntity, Object>>[] includeProperties)
        {
            _queryable = _baseQueryable.AsQueryable();
            if (IgnoreAutoIncludes)
                _queryable = _queryable.IgnoreAutoIncludes();
                
            // Include paths are added on top of the query that may already ignore auto-includes,
            // because GetAllIncluding starts from _queryable.
            _queryable = GetAllIncluding(includeProperties);
            _queryable = _queryable.Where(predicate);
            return await _queryable.ToListAsync();
        }
        public async Task<TEntity> FirstOrDefaultAsNoTracking(Expression<Func<TEntity, Boolean>> predicate)
        {
            _queryable = _baseQueryable.AsQueryable();
           
           
            // Filters in the database and returns the first match, or null, detached from change
            // tracking.
            return await _queryable.Where(predicate).AsNoTracking().FirstOrDefaultAsync();
        }
        public async Task<TEntity> FirstOrDefaultAsNoTracking(Expression<Func<TEntity, Boolean>> predicate, string includeProperties)
        {
            _queryable = _baseQueryable.AsQueryable();
            if (IgnoreAutoIncludes)
                _queryable = _queryable.IgnoreAutoIncludes();
            if (!String.IsNullOrEmpty(includeProperties))
            {
                _queryable = GetAllIncluding(includeProperties);
            }
            return await _queryable.Where(predicate).AsNoTracking().FirstOrDefaultAsync();
        }
        public async Task<TEntity> FirstOrDefaultAsSplitQuery(Expression<Func<TEntity, Boolean>> predicate, string includeProperties)
        {
            _queryable = _baseQueryable.AsQueryable();
            if (IgnoreAutoIncludes)
                _queryable = _queryable.IgnoreAutoIncludes();
            if(!String.IsNullOrEmpty(includeProperties))
            {
                _queryable = GetAllIncluding(includeProperties);
            }
             
              
            // AsSplitQuery makes EF Core load each included collection with its own SQL query
            // instead of one joined query, so root rows are not repeated per child; the result is
            // also untracked.
            _queryable = _queryable.AsSplitQuery();
            
            return await _queryable.Where(predicate).AsNoTracking().FirstOrDefaultAsync();
        }
        public async Task<List<TEntity>> FindBy(Expression<Func<TEntity, Boolean>> predicate, string includeProperties, PagingParameterModel paging = null, Expression<Func<TEntity, Object>> orderBy = null)
        {
            _queryable = _baseQueryable.AsQueryable();

            

            _queryable = GetAllIncluding(includeProperties);
            _queryable = _queryable.Where(predicate);
            if (orderBy != null)
                _queryable = _queryable.OrderBy(orderBy);
            if (paging != null)
                _queryable = _queryable.Skip((paging.Page - 1) * paging.PageSize).Take(paging.PageSize);
            return await _queryable.ToListAsync();
        }

        public async Task<List<TEntity>> FindWithFilters(Expression<Func<TEntity, Boolean>> predicate, string includeProperties, Expression<Func<TEntity, Boolean>> filter = null, PagingParameterModel paging = null, Expression<Func<TEntity, Object>> orderBy = null)
        {
            _queryable = _baseQueryable.AsQueryable();

            _queryable = GetAllIncluding(includeProperties);
            _queryable = _queryable.Where(predicate);
            if (filter != null) // Aplica o filtro, se fornecido
            {
                // The second Where is combined with the predicate, so rows must satisfy both.
                _queryable = _queryable.Where(filter);
            }
            if (orderBy != null)
                _queryable = _queryable.OrderBy(orderBy);
            if (paging != null)
            {
                // Count runs synchronously as its own database query over the filtered, unpaged
                // rows, so Total holds the full match count while the list holds one page: with 45
                // matches and PageSize 20, Total is 45 and page 3 returns 5 rows.
                paging.Total = _queryable.Count();
                _queryable = _queryable.Skip((paging.Page - 1) * paging.PageSize).Take(paging.PageSize);
            }
            return await _queryable.ToListAsync();
        }
        public async Task<List<TResult>> FindByWithSelector<TResult>(Expression<Func<TEntity, TResult>> selector, Expression<Func<TEntity, Boolean>> predicate, string includeProperties = null)
        {
            _queryable = _baseQueryable.AsQueryable();
            // Tracking is switched off before includes are added, and GetAllIncluding keeps it
            // because it builds on _queryable.
            _queryable = _queryable.AsNoTracking();

            if (!String.IsNullOrEmpty(includeProperties))
            {
                _queryable = GetAllIncluding(includeProperties);
            }

            _queryable = _queryable.Where(predicate);

            // Select turns the query into a projection, so TResult instances are returned instead
            // of tracked entities.
            return await _queryable
                .Select(selector)
                .ToListAsync();
        }

        public async Task<List<TEntity>> FindWithFiltersAsSplitQuery(Expression<Func<TEntity, Boolean>> predicate, string includeProperties, Expression<Func<TEntity, Boolean>> filter = null, PagingParameterModel paging = null, Expression<Func<TEntity, Object>> orderBy = null, string orderDir = "asc")
        {
            _queryable = _baseQueryable.AsQueryable();
            // Split-query and no-tracking options are set before the include step, which builds on
            // _queryable and so keeps them.
            _queryable = _queryable.AsSplitQuery();
            _queryable = _queryable.AsNoTracking();
            _queryable = GetAllIncluding(includeProperties);
            _queryable = _queryable.Where(predicate);
            if (filter != null) // Aplica o filtro, se fornecido
            {
                _queryable = _queryable.Where(filter);
            }
            
            // Aplicar ordenação antes da paginação
            if (orderBy != null)
            {
                // Only the exact lowercase string "desc" sorts descending; any other value,
                // including "DESC", sorts ascending.
                if (orderDir == "desc")
                    _queryable = _queryable.OrderByDescending(orderBy);
                else
                    _queryable = _queryable.OrderBy(orderBy);
            }
            if (paging != null)
            {
                // Total is counted after filtering and ordering but before Skip and Take, in a
                // separate synchronous query.
                paging.Total =  _queryable.Count();
                _queryable = _queryable.Skip((paging.Page - 1) * paging.PageSize).Take(paging.PageSize);
            }

            return await _queryable.ToListAsync();
        }

        public async Task<List<TResult>> FindWithSelectorFiltersAsSplitQuery<TResult>(Expression<Func<TEntity, Boolean>> predicate, Expression<Func<TEntity, TResult>> selector, string includeProperties, Expression<Func<TEntity, Boolean>> filter = null, PagingParameterModel paging = null, Expression<Func<TEntity, Object>> orderBy = null, string orderDir = "asc")
        {
            _queryable = _baseQueryable.AsQueryable();
            _queryable = _queryable.AsSplitQuery();
            _queryable = _queryable.AsNoTracking();
            _queryable = GetAllIncluding(includeProperties);
            _queryable = _queryable.Where(predicate);
            if (filter != null) // Aplica o filtro, se fornecido
            {
                _queryable = _queryable.Where(filter);
            }
            
            // Aplicar ordenação antes da paginação
            if (orderBy != null)
            {
                if (orderDir == "desc")
                    _queryable = _queryable.OrderByDescending(orderBy);
                else
                    _queryable = _queryable.OrderBy(orderBy);
            }
            if (paging != null)
            {
                paging.Total = _queryable.Count();
                _queryable = _queryable.Skip((paging.Page - 1) * paging.PageSize).Take(paging.PageSize);
            }

            // The projection comes after paging, so the page is chosen by entity rows and the
            // selector only shapes them.
            return await _queryable.Select(selector).ToListAsync();
        }

        public async Task<List<TEntity>> FindByAsNoTracking(Expression<Func<TEntity, Boolean>> predicate, string includeProperties = "", PagingParameterModel paging = null, Expression<Func<TEntity, Object>> orderBy = null)
        {
            _queryable = _baseQueryable.AsQueryable();

            

            if (!String.IsNullOrEmpty(includeProperties))
            {
                _queryable = GetAllIncluding(includeProperties);
            }

            // AsNoTracking also covers the included navigations, since they are loaded by the same
            // query.
            _queryable = _queryable.Where(predicate).AsNoTracking();
            if (orderBy != null)
                _queryable = _queryable.OrderBy(orderBy);
            if (paging != null)
                _queryable = _queryable.Skip((paging.Page - 1) * paging.PageSize).Take(paging.PageSize);
            return await _queryable.ToListAsync();
        }

        public async Task<List<TEntity>> FindBy(Expression<Func<TEntity, Boolean>> predicate, PagingParameterModel paging = null, Expression<Func<TEntity, Object>> orderBy = null, params Expression<Func<TEntity, Object>>[] includeProperties)
        {
            _queryable = _baseQueryable.AsQueryable();

            // Calling with no include expressions passes an empty array, and Aggregate then
            // returns _queryable unchanged.
            _queryable = GetAllIncluding(includeProperties);
            _queryable = _queryable.Where(predicate);
            if (orderBy != null)
                _queryable = _queryable.OrderBy(orderBy);

            if (paging != null)
            {
               
                    // Without orderBy no ordering is applied, so which rows fall on a given page is
                    // not guaranteed.
                    _queryable = _queryable.Skip((paging.Page - 1) * paging.PageSize).Take(paging.PageSize);
            }

            return await _queryable.ToListAsync();
        }

        private IQueryable<TEntity> GetAllIncluding(string includePropertiesString)
        {
            // Each comma-separated piece is passed to the string Include as it stands, without
            // trimming: "Orders,Lines" becomes Include("Orders").Include("Lines").
            return includePropertiesString.Split(',')
                .Aggregate(_queryable, (current, includeProperty) => current.Include(includeProperty));
        }

        private IQueryable<TEntity> GetAllIncluding(params Expression<Func<TEntity, object>>[] includeProperties)
        {
            // Each expression adds one Include in array order, starting from the current
            // _queryable.
            return includeProperties
                .Aggregate(_queryable, (current, includeProperty) => current.Include(includeProperty));
        }

        public Task<object> Max(Expression<Func<TEntity, object>> expression, object defaultValue)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Works on a local query from _dbSet rather than _queryable, so it neither reads nor
        /// changes the shared field.
        /// </summary>
        public async Task<List<TEntity>> GetInclude( Expression<Func<TEntity, bool>> filter = null, Func<IQueryable<TEntity>, IOrderedQueryable<TEntity>> orderBy = null, string includeProperties = "")
        {
            IQueryable<TEntity> query =  _dbSet;
            if (filter != null) // Aplica o filtro, se fornecido
            {
                query = query.Where(filter);
            }

            // RemoveEmptyEntries drops empty pieces, so the default empty string adds no includes;
            // pieces are not trimmed.
            foreach (var includeProperty in includeProperties.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                query = query.Include(includeProperty);
            }

            if (orderBy != null)
            {
                // orderBy receives the filtered, included query and must return it ordered, for
                // example q => q.OrderBy(e => e.Id).
                return await orderBy(query).ToListAsync();
            }
            else
            {
                return await query.ToListAsync();
            }
        }

        public async Task<List<TEntity>> AllInclude(PagingParameterModel paging = null, Expression<Func<TEntity, Object>> orderBy = null, params Expression<Func<TEntity, Object>>[] includeProperties)
        {
            throw new NotImplementedException();
        }

        public Task<List<TEntity>> AllIncludeDescending(int page = -1, int quantity = 10, string orderBy = "", params Expression<Func<TEntity, Object>>[] includeProperties)
        {
            throw new NotImplementedException();
        }

        public Task<List<TEntity>> FindBy(Expression<Func<TEntity, Boolean>> predicate, PagingParameterModel paging)
        {
            throw new NotImplementedException();
        }

        public async Task<TEntity> FindByKey(Guid id, string includeProperty)
        {
          
            _queryable = _baseQueryable.AsQueryable();
            if (!string.IsNullOrEmpty(includeProperty))
                
                _queryable = GetAllIncluding(includeProperty);
        
            // Matches on Id through a query, so unlike FindByKey(Guid) it always queries the
            // database and applies the includes; the result is tracked.
            return await _queryable.FirstOrDefaultAsync(entity => entity.Id == id);
           
        }

        public async Task<TEntity> FindByKey(Guid id, Expression<Func<TEntity, Object>> predicate)
        {

            _queryable = _baseQueryable.AsQueryable();
            if (predicate != null)
                _queryable = GetAllIncluding(predicate);

            return await _queryable.FirstOrDefaultAsync(entity => entity.Id == id);

        }
        public async Task Insert(TEntity entity)
        {
           
            // AddAsync marks the entity Added; SaveChangesAsync then inserts it together with any
            // other pending changes on the context.
            await _dbSet.AddAsync(entity);
            await SaveChangesAsync();
            
        }
        public async Task InsertRange(IEnumerable<TEntity> entities)
        {

            // All entities are inserted by a single SaveChangesAsync call.
            await _dbSet.AddRangeAsync(entities);
            await SaveChangesAsync();

        }

        public async Task UpdateResult(TEntity updatedEntity)
        {
           
            // DbSet.Update marks the entity and reachable related entities for saving: those with
            // a key set become Modified and are written in full, not only the changed columns.
            _dbSet.Update(updatedEntity);
            await SaveChangesAsync();
        
        }
        public async Task Update(TEntity updatedEntity)
        {
            
            
            _dbSet.Update( updatedEntity);
            await SaveChangesAsync();
            
        }

        public async Task UpdateRange(List<TEntity> updatedEntities)
        {


            _dbSet.UpdateRange(updatedEntities);
            await SaveChangesAsync();

        }
        public void UpdateNoResult(TEntity updatedEntity)
        {
                // Only stages the update; nothing reaches the database until a later
                // SaveChangesAsync on this context.
                _dbSet.Update(updatedEntity);
        }
        public async Task DetachEntity(TEntity entity)
        {
          
            // Entry returns an entry even for an entity the context does not track, already in
            // state Detached. For a tracked one, setting Detached makes the context stop watching
            // it, so later edits to it are not saved.
            var entityLocal = _context.Entry<TEntity>(entity);

                if (entityLocal != null)
                {
                    entityLocal.State = EntityState.Detached;
                
            }
               
            
        }

        public async Task UpdateEntityExplicit(TEntity entity)
        {
            
            //Update Manual
            _dbSet.Attach(entity);
            // Setting Modified on the root marks every property of this entity as changed, so all
            // its columns are written. Attach throws if another instance with the same key is
            // already tracked.
            _context.Entry(entity).State = EntityState.Modified;
            
            await SaveChangesAsync();


        }
        public async Task UpdateEntity(TEntity updatedEntity)
        {
            // The row is loaded with tracking, so SetValues marks the changed properties modified. If
            // no row has this Id, nothing is saved.
            var entityToUpdate = await _dbSet.AsTracking().FirstOrDefaultAsync(e => e.Id == updatedEntity.Id);

            if (entityToUpdate != null)
            {
                // SetValues copies property values by name onto the tracked instance, and only
                // those that differ are marked modified; navigation properties are not copied.
                _context.Entry(entityToUpdate).CurrentValues.SetValues(updatedEntity);
                await SaveChangesAsync();
            }

        }
        public async Task UpdateWithCheck(TEntity entity)
        {
           

            // Verifica se a entidade já está sendo rastreada
            var local = _context.ChangeTracker
                .Entries<TEntity>()
                .FirstOrDefault(e => e.Entity.Id == entity.Id);

            // Se a entidade já estiver sendo rastreada, substitua as propriedades do objeto rastreado
            if (local != null)
            {
                // Only properties whose values differ become Modified, so just those columns are
                // written.
                local.CurrentValues.SetValues(entity);

            }
            else
            {
                // Caso contrário, anexe a entidade ao contexto e defina o estado como Modified
                _dbSet.Attach(entity);
                _context.Entry(entity).State = EntityState.Modified;
            }

            // Salva as mudanças no banco de dados
            await SaveChangesAsync();
        }

        public async Task Delete(Guid id)
        {
            _queryable = _baseQueryable.AsQueryable();
            
            // The row is loaded with tracking so that Remove can mark that instance Deleted; a
            // delete costs one SELECT and one DELETE.
            TEntity entityToDelete = await _queryable.FirstOrDefaultAsync(entity => entity.Id == id);
            _dbSet.Remove(entityToDelete);
            await SaveChangesAsync();
            
        }

        public async Task DeleteRang(List<Guid> ids)
        {
            _queryable = _baseQueryable.AsQueryable();

            // ids.Contains is translated to an IN list in SQL; an empty list matches no rows and
            // the save has nothing to delete.
            var entitiesToDelete = await _queryable.Where(entity => ids.Contains(entity.Id)).ToListAsync();
            _dbSet.RemoveRange(entitiesToDelete);
            await SaveChangesAsync();

        }
        public async Task SaveChangesAsync()
        {
            // Every write method above ends here, so each call commits all changes pending on the
            // shared context, not only its own.
            await _context.SaveChangesAsync();
        }

        public async Task<List<TEntity>> FindBy(Expression<Func<TEntity, Boolean>> predicate, PagingParameterModel paging = null, int OrderDirection = 1, Expression<Func<TEntity, Object>> orderBy = null, params Expression<Func<TEntity, Object>>[] includeProperties)
        {
            _queryable = _baseQueryable.AsQueryable();

            // includeProperties is null only when a caller passes null explicitly; omitting it
            // gives an empty array.
            if (includeProperties != null)
                _queryable = GetAllIncluding(includeProperties);

            _queryable = _queryable.Where(predicate);

            // OrderDirection 1 sorts ascending and any other value sorts descending. Without orderBy
            // no ordering is applied.
            if (orderBy != null)
            {
                if (OrderDirection == 1)
                    _queryable = _queryable.OrderBy(orderBy);
                else
                    _queryable = _queryable.OrderByDescending(orderBy);
            }

            if (paging != null)
            {
                // Paging follows ordering, so the page boundaries respect the sort; Page 1 skips 0
                // rows.
                _queryable = _queryable.Skip((paging.Page - 1) * paging.PageSize).Take(paging.PageSize);
            }

            return await _queryable.ToListAsync();
        }

        public async Task DeleteAll(IEnumerable<TEntity> updatedEntity)
        {

            // RemoveRange marks each entity Deleted, attaching untracked ones first, and the save
            // removes them all at once.
            _dbSet.RemoveRange(updatedEntity);
            await SaveChangesAsync();

        }
    }
}
