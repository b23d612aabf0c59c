namespace Fenlevan.Edge.Server.Helpers;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Channels;
using System.Threading.Tasks;
using Microsoft.Extensions.ObjectPool;
using Fenlevan.Edge.Server.Extensions;

/// <summary>
/// Represents an event broker that pools its event data.
/// </summary>
/// <typeparam name="T">
/// The type of event data to be pooled.
/// </typeparam>
/// <typeparam name="TImplementation">
/// The implementation type of the pooled event data type.
/// </typeparam>
public class PooledEventBroker<T, TImplementation>
    where TImplementation : class, T, new()
{
    /// <summary>
    /// Event data objects are rented and returned here; a Context gives its data back only after
    /// the last consumer has disposed it.
    /// </summary>
    private readonly ObjectPool<TImplementation> _pool;

    /// <summary>
    /// Initializes a new instance of the <see cref="PooledEventBroker{T, TImplementation}"/> class.
    /// </summary>
    public PooledEventBroker()
    {
        var provider = new DefaultObjectPoolProvider();
        _pool = provider.Create<TImplementation>();
    }

    /// <summary>
    /// Gets a new event data from the pool.
    /// </summary>
    /// <returns>A new pooled event data object.</returns>
    public TImplementation Get()
    {
        return _pool.Get();
    }

    /// <summary>
    /// Returns an unused instance of the event data.
    /// </summary>
    /// <param name="data">The pooled event data.</param>
    public void Return(TImplementation data)
    {
        _pool.Return(data);
    }

    private readonly List<Subscription> _subscriptions = new();
    private readonly SemaphoreSlim _semaphore = new(1, 1);

    /// <summary>
    /// Occurs when the subscription has been added.
    /// </summary>
    public event EventHandler<EventBrokerSubscriptionChanged>? SubscriptionAdded;

    /// <summary>
    /// Occurs when the subscription has been removed.
    /// </summary>
    public event EventHandler<EventBrokerSubscriptionChanged>? SubscriptionRemoved;

    /// <summary>
    /// Subscribes to event broker publishing.
    /// </summary>
    /// <param name="writer">
    /// The target writer for the event context.
    /// </param>
    /// <param name="state">The subscription state.</param>
    /// <returns>An async disposable.</returns>
    public async Task<IAsyncDisposable> Subscribe(
        ChannelWriter<IContext<T>> writer,
        object state)
    {
        var subscription = new Subscription(this, writer, state);

        // One semaphore serializes subscribe, unsubscribe and publish, so _subscriptions is never
        // changed while it is being enumerated.
        using (var scope = await _semaphore.EnterScopeAsync())
        {
            if (scope.Entered)
            {
                _subscriptions.Add(subscription);
                SubscriptionAdded?.Invoke(this, new EventBrokerSubscriptionChanged(state));
            }
        }

        return subscription;
    }

    private async Task Unsubscribe(Subscription subscription)
    {
        using (var scope = await _semaphore.EnterScopeAsync())
        {
            // Remove returning false makes a second dispose a no-op, so SubscriptionRemoved fires
            // at most once.
            if (scope.Entered && _subscriptions.Remove(subscription))
            {
                subscription.Writer.TryComplete();
                SubscriptionRemoved?.Invoke(this, new EventBrokerSubscriptionChanged(subscription.State));
            }
        }
    }

    /// <summary>
    /// Publishes a new event to the broker.
    /// </summary>
    /// <param name="item">The event data.</param>
    /// <param name="cancellationToken">
    /// The cancellation token.
    /// </param>
    public async Task WriteAsync(TImplementation item, CancellationToken cancellationToken)
    {
        using (var scope = await _semaphore.EnterScopeAsync(cancellationToken: cancellationToken))
        {
            if (scope.Entered && _subscriptions.Count > 0)
            {
                // For every TryWrite that succeeds, the reader must dispose the context exactly
                // once, or the data never goes back to the pool.
                var context = new Context(item, _pool);

                foreach (var subscription in _subscriptions)
                {
                    // A full or completed channel rejects the write, and that subscriber simply
                    // misses this event without blocking the others.
                    if (subscription.Writer.TryWrite(context))
                    {
                        context.AddConsumer();
                    }
                }

                // Called after every write, so a consumer that finishes early cannot return the
                // data while later writes still hand it out. With zero consumers it returns
                // immediately.
                context.DispatchCompleted();
            }
        }
    }

    /// <summary>
    /// Expires all message handler subscriptions.
    /// </summary>
    public async Task CompleteAsync()
    {
        // A copy is taken because Unsubscribe removes from _subscriptions; this snapshot is made
        // outside the semaphore.
        var subscriptions = _subscriptions.ToList();

        foreach (var subscription in subscriptions)
        {
            await Unsubscribe(subscription);
        }
    }

    /// <summary>
    /// Represents a single event broker subscription.
    /// </summary>
    private sealed class Subscription : IAsyncDisposable
    {
        private readonly PooledEventBroker<T, TImplementation> _broker;

        /// <summary>
        /// Initializes a new instance of the <see cref="Subscription"/> class.
        /// </summary>
        /// <param name="broker">The broker handle.</param>
        /// <param name="writer">
        /// The target channel writer for the subscription messages.
        /// </param>
        /// <param name="state">The subscription state.</param>
        public Subscription(
            PooledEventBroker<T, TImplementation> broker,
            ChannelWriter<IContext<T>> writer,
            object state)
        {
            _broker = broker;
            Writer = writer;
            State = state;
        }

        /// <summary>
        /// Gets the channel writer.
        /// </summary>
        /// <returns>
        /// The channel writer.
        /// </returns>
        public ChannelWriter<IContext<T>> Writer { get; }

        /// <summary>
        /// Gets the subscription state.
        /// </summary>
        /// <returns>
        /// The state object.
        /// </returns>
        public object State { get; }

        /// <summary>
        /// Unsubscribes this subscription.
        /// </summary>
        /// <returns>An async task.</returns>
        public async ValueTask DisposeAsync()
        {
            // Unsubscribe already completes the writer when it removes the subscription;
            // TryComplete here covers the case where it was already removed.
            await _broker.Unsubscribe(this);
            Writer.TryComplete();
        }
    }

    /// <summary>
    /// Represents an event context.
    /// </summary>
    public sealed class Context : IContext<T>, IDisposable
    {
        private readonly TImplementation _data;
        private readonly ObjectPool<TImplementation> _pool;
        private int _consumers;
        private bool _dispatched;
        private int _returned;

        /// <summary>
        /// Initializes a new instance of the <see cref="Context"/> class.
        /// </summary>
        /// <param name="data">The event data.</param>
        /// <param name="pool">The pool the event data is returned to.</param>
        public Context(TImplementation data, ObjectPool<TImplementation> pool)
        {
            _data = data;
            _pool = pool;
        }

        /// <summary>
        /// Gets the event data.
        /// </summary>
        public T Data => _data;

        /// <summary>
        /// Adds a consumer to the consumer count.
        /// </summary>
        public void AddConsumer()
        {
            Interlocked.Increment(ref _consumers);
        }

        /// <summary>
        /// Dispatch was completed.
        /// </summary>
        public void DispatchCompleted()
        {
            // Must be set before the count is checked so that a Dispose racing with this sees the
            // flag.
            _dispatched = true;

            // Atomic read of the consumer count: returns the data only if no consumer is still
            // holding it.
            if (Interlocked.CompareExchange(ref _consumers, 0, 0) == 0)
            {
                ReturnToPool();
            }
        }

        /// <summary>
        /// Removes a consumer from the consumer count.
        /// If all consumers have disposed this context
        /// will be returned to the pool.
        /// </summary>
        public void Dispose()
        {
            // The pool gets the data back only when the count reaches 0 after dispatch; before
            // dispatch, DispatchCompleted handles the return.
            if (Interlocked.Decrement(ref _consumers) == 0 && _dispatched)
            {
                ReturnToPool();
            }
        }

        private void ReturnToPool()
        {
            if (Interlocked.Exchange(ref _returned, 1) == 0)
            {
                _pool.Return(_data);
            }
        }
    }
}
