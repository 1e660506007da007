/*
 * Caches values in process memory next to a related key whose entry is a set of strings, all gated
 * by the AllowCaching setting. A read succeeds only when that set holds the given value, so
 * SetRelatedCacheAsync must add it for the main entry to be readable.
 */
using Dashboard.Domain.Interfaces;
using static Dashboard.Domain.StaticData;
using Microsoft.Extensions.Caching.Memory;

namespace Dashboard.Infrastructure;


public class MemoryCacheService : ICacheService
{
    private readonly IMemoryCache _cache;

    public MemoryCacheService(IMemoryCache cache)
    {
        _cache = cache;
    }

    public async Task<T?> GetRelatedCacheAsync<T>(
        string cacheKey,
        string otherCacheKey,
        string otherCacheValue)
    {

        if (!DashboardSettings.Value.AllowCaching)
        {
            return default;
        }
            // Get the related set from the main cache
        if (!_cache.TryGetValue(otherCacheKey, out HashSet<string>? relatedSet)
            || !relatedSet!.Contains(otherCacheValue))
        {
            // If the related set doesn't contain the related value, return default
            return default;
        }

        // Even with the related value present, the main entry may have expired separately, giving
        // default.
        return _cache.TryGetValue(cacheKey, out T? cachedValue) ? cachedValue : default;
    }

    /// <summary>
    /// Static, so one lock serializes every instance's read-modify-write of related sets.
    /// </summary>
    private static readonly SemaphoreSlim _lock = new(1, 1);
    public async Task<T> SetRelatedCacheAsync<T>(
        string cacheKey,
        T data,
        string otherCacheKey,
        string otherCacheValue,
        TimeSpan? slidingExpiration = null)
    {
        if (!DashboardSettings.Value.AllowCaching)
        {
            return data;
        }
        // Set the main cache
        var options = new MemoryCacheEntryOptions
        {
            SlidingExpiration = slidingExpiration ?? TimeSpan.FromDays(2)
        };

        _cache.Set(cacheKey, data, options);

        await _lock.WaitAsync();
        try
        {
            if (!_cache.TryGetValue(otherCacheKey, out HashSet<string>? otherSet))
            {
                otherSet = new HashSet<string>();
            }

            // Add returns false for a duplicate, skipping the write. A set read from the cache is
            // the same object and changed in place, while a new set must be stored.
            if (otherSet!.Add(otherCacheValue))
            {
                _cache.Set(otherCacheKey, otherSet, options);
            }
        }
        finally
        {
            _lock.Release();
        }
        return data;
    }
}
