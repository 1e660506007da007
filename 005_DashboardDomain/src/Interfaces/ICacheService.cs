/*
 * Contract for asynchronous cache reads and writes by key, each also taking a second key and
 * value; writes accept an optional sliding expiration.
 */
namespace Dashboard.Domain.Interfaces;

public interface ICacheService
{
    Task<T> GetRelatedCacheAsync<T>(string cacheKey, string otherCacheKey, string otherCacheValue);
    Task<T> SetRelatedCacheAsync<T>(string cacheKey, T data, string otherCacheKey, string otherCacheValue, TimeSpan? slidingExpiration = null);
}
