/*
 * Asynchronous data access contract for dynamic streams and their columns. It covers lookup by id,
 * id list or table name; predicate search; existence and table-name checks; and insert, update and
 * delete.
 */
using Dashboard.Domain.Models;
using System.Linq.Expressions;

namespace Dashboard.Domain.Interfaces.Repositeries;

public interface IDynamicStreamRepository
{
    Task<DynamicStream> GetById(Guid id);
    Task<DynamicStream> GetByIdNoTracking(Guid dynamicStreamId);
    Task<ColumnField> GetColumnByColumnId(Guid id);
    Task<DynamicStream> GetDynamicStreamMeasuresAndDimensionsById(Guid id);
    Task<bool> Exists(Guid dateModelDynamicStreamId);
    Task<List<DynamicStream>> All();
    /// <summary>
    /// Takes an expression tree rather than a delegate, so the repository can inspect or translate
    /// the predicate instead of only calling it.
    /// </summary>
    Task<List<DynamicStream>> FindBy(Expression<Func<DynamicStream, bool>> predicate);
    Task<bool> CheckTableNameExistInOtherStreams(string tableName, Guid streamId);
    
    Task Insert(DynamicStream dynamicStream);
    Task<bool> DeleteById(Guid id);
    /// <summary>
    /// Update, UpdateAll and DeleteById report their outcome as a bool, while Insert returns only a
    /// Task.
    /// </summary>
    Task<bool> Update(DynamicStream newDynamicStream);
    Task<List<DynamicStream>> GetDynamicStreamsByIds(List<Guid> dynamicStreamIds);
    Task<bool> UpdateAll(List<DynamicStream> newDynamicStream);
    Task<DynamicStream> GetStreamsByTableName(string tableName);
    Task<List<DynamicStream>> GetDynamicStreamsByIdsNoInclude(List<Guid> dynamicStreamIds);
    Task<List<DynamicStream>> AllStreamsWithAttributesAndDateDimensionsMinimal();
    Task<List<DynamicStream>> AllStreamsOnlyMinimal();
    

}
