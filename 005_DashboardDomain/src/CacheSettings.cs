/*
 * Holds one sliding expiration value for caching, as a plain integer.
 */
namespace Dashboard.Domain
{
    public class CacheSettings
    {
        public int SlidingExpiration { get; set; }
    }
}
