/*
 * Runs queued asynchronous work items one after another in a background loop. Any caller can add a
 * delegate with Enqueue. The loop started by StartAsync reads the delegates from an unbounded
 * channel and runs each one with the services of a new async DI scope, logging failures and moving
 * on. StoppedAsync completes the writer so the loop drains the remaining items and ends, then
 * waits for it.
 */
using System.Threading.Channels;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Fenlevan.Edge.Server.Extensions;

namespace Fenlevan.Edge.Server.Synchronization.Producers;

public sealed partial class EventQueue(
    ILogger<EventQueue> logger,
    IServiceScopeFactory scopeFactory) : IHostedLifecycleService
{
    private readonly ILogger<EventQueue> logger = logger;
    private readonly IServiceScopeFactory scopeFactory = scopeFactory;
    private Task? _executeTask;
    /// <summary>
    /// The static options are initialized before any instance field, even though they are declared
    /// below. One reader matches the single loop, while Enqueue may be called from many threads at
    /// once.
    /// </summary>
    private readonly Channel<Func<IServiceProvider, Task>> _queue = Channel.CreateUnbounded<Func<IServiceProvider, Task>>(ChannelOptions);

    private static readonly UnboundedChannelOptions ChannelOptions = new()
    {
        SingleReader = true,
        SingleWriter = false
    };

    public ValueTask Enqueue(Func<IServiceProvider, Task> action)
    {
        return _queue.Writer.WriteAsync(action);
    }

    private async Task ExecuteAsync()
    {
        await foreach (var action in _queue.Reader.ReadAllAsync())
        {
            try
            {
                await using var scope = scopeFactory.CreateAsyncScope();
                await action(scope.ServiceProvider);
            }
            catch (Exception ex)
            {
                LogVehicleEventQueueExecutionFailed(ex);
            }
        }

        if (_queue.Reader.CanCount)
        {
            logger.LogInformation("Channel has {count} elements", _queue.Reader.Count);
        }
    }

    public Task StartAsync(CancellationToken cancellationToken)
    {
        logger.LogServiceStarting();
        // The loop is not awaited. It is returned only if it has already completed, so a
        // synchronous failure reaches the host.
        _executeTask = ExecuteAsync();
        logger.LogServiceStarted();

        return _executeTask.IsCompleted ? _executeTask : Task.CompletedTask;
    }

    public async Task StoppedAsync(CancellationToken cancellationToken)
    {
        logger.LogServiceStopping();
        try
        {
            if (_executeTask is not null)
            {
                _queue.Writer.TryComplete();
            }
            else
            {
                // If the service never started, there is nothing to stop, but the finally block
                // still logs the stop.
                return;
            }
        }
        finally
        {
            if (_executeTask is not null)
            {
                // If cancellationToken fires, waiting ends without throwing, and the loop may
                // still be running.
                await _executeTask.WaitAsync(cancellationToken).ConfigureAwait(ConfigureAwaitOptions.SuppressThrowing);
            }
            logger.LogServiceStopped();
        }
    }

    [LoggerMessage(Level = LogLevel.Error, Message = "Vehicle event queue execution failed")]
    private partial void LogVehicleEventQueueExecutionFailed(Exception exception);

    public Task StopAsync(CancellationToken cancellationToken) { return Task.CompletedTask; }
    public Task StartedAsync(CancellationToken cancellationToken) { return Task.CompletedTask; }
    public Task StartingAsync(CancellationToken cancellationToken) { return Task.CompletedTask; }
    public Task StoppingAsync(CancellationToken cancellationToken) { return Task.CompletedTask; }

}
