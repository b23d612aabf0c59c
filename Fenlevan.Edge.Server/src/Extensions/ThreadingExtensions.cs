/*
 * Helpers for SemaphoreSlim scopes and for awaiting cancellation. EnterScopeAsync waits on the
 * semaphore and returns a disposable scope that releases it only if the wait succeeded. Callers
 * use the scope in a using and check Entered before doing guarded work.
 */
namespace Fenlevan.Edge.Server.Extensions;

internal static class ThreadingExtensions
{
    public static async Task<SemaphoreSlimScope> EnterScopeAsync(this SemaphoreSlim semaphore, TimeSpan? timeout = null, CancellationToken cancellationToken = default)
    {
        bool entered;
        try
        {
            // With no timeout, the wait never times out. If it does time out, the result is false.
            entered = await semaphore.WaitAsync(timeout ?? Timeout.InfiniteTimeSpan, cancellationToken);
        }
        catch (OperationCanceledException)
        {
            // Cancellation is reported as Entered being false instead of an exception.
            entered = false;
        }

        return new SemaphoreSlimScope(entered, semaphore);
    }

    public static async Task WhenCancelled(this CancellationToken cancellationToken)
    {
        if (cancellationToken.IsCancellationRequested)
        {
            return;
        }

        // SuppressThrowing lets cancellation complete the task instead of throwing. A token that
        // can never be cancelled makes this task never complete.
        await Task.Delay(Timeout.Infinite, cancellationToken)
            .ConfigureAwait(ConfigureAwaitOptions.SuppressThrowing);
    }

    public sealed class SemaphoreSlimScope : IDisposable
    {
        private readonly SemaphoreSlim semaphore;

        public bool Entered { get; }

        internal SemaphoreSlimScope(bool entered, SemaphoreSlim semaphore)
        {
            Entered = entered;
            this.semaphore = semaphore;
        }

        public void Dispose()
        {
            // Releasing only after a successful wait keeps the semaphore count from growing past
            // the slots that were taken.
            if (Entered)
            {
                semaphore.Release();
            }
        }
    }
}
