/*
 * Declares the generic persistence contract over Entity types. Reads go by key, predicate or
 * selector, with eager-load paths given either as a string or as lambda expressions, plus optional
 * paging and ordering. Writes cover inserts, several update forms, deletes and an explicit save.
 */
using Dashboard.Dto.Database;
using System.Linq.Expressions;

namespace Dashboard.Domain.Interfaces.Repositeries;

/// <summary>
/// The generic store access that EfRepository implements for every entity.
/// </summary>
public interface IRepository<TEntity> where TEntity : Entity
{
    /// <summary>
    /// These are settable properties, not call arguments. A value set stays on the instance, which
    /// Program registers as scoped, so later users within the same request see it.
    /// </summary>
    bool GetDeleted { get; set; }
    bool GetInActive { get; set; }
    bool IgnoreAutoIncludes { get; set; }
    Task<List<TEntity>> All();
    Task<List<TEntity>> AllAsNoTracking();
    Task<List<TEntity>> AllAsNoTracking(string includeProperties);
    Task<TEntity> FindByKey(Guid id);
    /// <summary>
    /// A call with only a predicate binds here, because C# ranks overloads needing optional or
    /// params arguments lower.
    /// </summary>
    Task<List<TEntity>> FindBy(Expression<Func<TEntity, Boolean>> predicate);
    Task<List<TEntity>> FindBy(Expression<Func<TEntity, Boolean>> predicate, params Expression<Func<TEntity, Object>>[] includeProperties);
    Task<TEntity> FirstOrDefaultAsNoTracking(Expression<Func<TEntity, Boolean>> predicate);
    Task<TEntity> FirstOrDefaultAsNoTracking(Expression<Func<TEntity, Boolean>> predicate, string includeProperties);
    Task<TEntity> FirstOrDefaultAsSplitQuery(Expression<Func<TEntity, Boolean>> predicate, string includeProperties);
    /// <summary>
    /// Passing a string as the second argument selects this overload, while lambda include paths
    /// select the params overloads.
    /// </summary>
    Task<List<TEntity>> FindBy(Expression<Func<TEntity, Boolean>> predicate, string includeProperties, PagingParameterModel paging = null, Expression<Func<TEntity, Object>> orderBy = null);
    Task<List<TEntity>> FindWithFilters(Expression<Func<TEntity, Boolean>> predicate, string includeProperties, Expression<Func<TEntity, Boolean>> filter = null, PagingParameterModel paging = null, Expression<Func<TEntity, Object>> orderBy = null);
    /// <summary>
    /// Returns the selector's projection rather than entities, so TResult may be a DTO or anonymous
    /// type.
    /// </summary>
    Task<List<TResult>> FindByWithSelector<TResult>(Expression<Func<TEntity, TResult>> selector, Expression<Func<TEntity, Boolean>> predicate, string includeProperties = null);
    /// <summary>
    /// These two split-query filter methods alone take an orderDir string, defaulting to "asc".
    /// </summary>
    Task<List<TEntity>> FindWithFiltersAsSplitQuery(Expression<Func<TEntity, Boolean>> predicate, string includeProperties, Expression<Func<TEntity, Boolean>> filter = null, PagingParameterModel paging = null, Expression<Func<TEntity, Object>> orderBy = null, string orderDir = "asc");
    Task<List<TResult>> FindWithSelectorFiltersAsSplitQuery<TResult>(Expression<Func<TEntity, Boolean>> predicate, Expression<Func<TEntity, TResult>> selector, string includeProperties, Expression<Func<TEntity, Boolean>> filter = null, PagingParameterModel paging = null, Expression<Func<TEntity, Object>> orderBy = null, string orderDir = "asc");
    Task<List<TEntity>> FindByAsNoTracking(Expression<Func<TEntity, Boolean>> predicate, string includeProperties = "", PagingParameterModel paging = null, Expression<Func<TEntity, Object>> orderBy = null);
    Task<List<TEntity>> FindBy(Expression<Func<TEntity, Boolean>> predicate, PagingParameterModel paging = null, Expression<Func<TEntity, Object>> orderBy = null, params Expression<Func<TEntity, Object>>[] includeProperties);
    /// <summary>
    /// The expression and the result are both typed object, so callers cast the result to the
    /// column's type.
    /// </summary>
    Task<object> Max(Expression<Func<TEntity, object>> expression, object defaultValue);
    /// <summary>
    /// GetInclude alone takes ordering as a function over the query, which can chain ThenBy. The
    /// others take one key expression, or, for AllIncludeDescending, a string.
    /// </summary>
    Task<List<TEntity>> GetInclude( Expression<Func<TEntity, bool>> filter = null, Func<IQueryable<TEntity>, IOrderedQueryable<TEntity>> orderBy = null, string includeProperties = "");
    Task<List<TEntity>> AllInclude(PagingParameterModel paging = null, Expression<Func<TEntity, Object>> orderBy = null, params Expression<Func<TEntity, Object>>[] includeProperties);
    Task<List<TEntity>> AllIncludeDescending(int page = -1, int quantity = 10, string orderBy = "", params Expression<Func<TEntity, Object>>[] includeProperties);
    /// <summary>
    /// FindBy(predicate, paging) binds here rather than to the overloads where paging is optional.
    /// </summary>
    Task<List<TEntity>> FindBy(Expression<Func<TEntity, Boolean>> predicate, PagingParameterModel paging);
    Task<TEntity> FindByKey(Guid id, string includeProperty);
    Task<TEntity> FindByKey(Guid id, Expression<Func<TEntity, Object>> predicate);
    Task Insert(TEntity entity);
    Task InsertRange(IEnumerable<TEntity> entities);
    Task UpdateResult(TEntity updatedEntity);
    Task Update(TEntity updatedEntity);
    Task UpdateRange(List<TEntity> updatedEntities);
    /// <summary>
    /// The only void method; every other method returns a Task to await.
    /// </summary>
    void UpdateNoResult(TEntity updatedEntity);
    Task DetachEntity(TEntity entity);
    Task UpdateEntityExplicit(TEntity entity);
    Task UpdateEntity(TEntity updatedEntity);
    Task UpdateWithCheck(TEntity entity);
    /// <summary>
    /// Delete and DeleteRang take ids, while DeleteAll takes entities.
    /// </summary>
    Task Delete(Guid id);
    Task DeleteRang(List<Guid> ids);
    Task SaveChangesAsync();
    /// <summary>
    /// Matches the other paging-and-params FindBy except for the int OrderDirection, defaulting to
    /// 1, placed before orderBy.
    /// </summary>
    Task<List<TEntity>> FindBy(Expression<Func<TEntity, Boolean>> predicate, PagingParameterModel paging = null, int OrderDirection = 1, Expression<Func<TEntity, Object>> orderBy = null, params Expression<Func<TEntity, Object>>[] includeProperties);
    Task DeleteAll(IEnumerable<TEntity> updatedEntity);
}
