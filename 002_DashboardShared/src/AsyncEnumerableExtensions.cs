/*
 * Drains an asynchronous sequence into a List, honouring the cancellation token and not resuming
 * on the captured synchronization context.
 */
namespace Dashboard.Shared;

public static class AsyncEnumerableExtensions
{
    public static async Task<List<T>> ToListAsync<T>(this IAsyncEnumerable<T> items, CancellationToken cancellationToken = default)
    {
        var results = new List<T>();
        await foreach (var item in items.WithCancellation(cancellationToken).ConfigureAwait(false))
        {
            results.Add(item);
        }

        return results;
    }
}
