/*
 * Debounces value changes: each new value restarts a timer, and only a value that survives
 * DebounceTime without being replaced becomes CurrentState and is passed to StateChangedAsync. The
 * semaphore serialises UpdateStateAsync calls, while the delay and handler run outside it. For
 * example, with 200 ms, A at 0 ms and B at 100 ms cancels A, and B is applied at about 300 ms.
 */
using System.Runtime.CompilerServices;
using Microsoft.Extensions.Logging;

namespace Fenlevan.Edge.Server.Modules;

/// <summary>
/// Provides functionality to debounce state changes with asynchronous execution.
/// </summary>
public class DebounceState<T>
{
	private readonly Microsoft.Extensions.Logging.ILogger _logger;
	private readonly SemaphoreSlim _lock = new SemaphoreSlim(1, 1);
	private CancellationTokenSource? _cts;
	private T _pendingState;
    
	public T CurrentState { get; private set; }
    
	public Func<T, Task>? StateChangedAsync { get; set; }
	public TimeSpan DebounceTime { get; set; }
    
	public DebounceState(Microsoft.Extensions.Logging.ILogger logger, T initialState, TimeSpan debounceTime)
	{
		_logger = logger;
		CurrentState = initialState;
		_pendingState = initialState;
		DebounceTime = debounceTime;
	}
    
	public async Task UpdateStateAsync(T newState)
	{
		await _lock.WaitAsync();
		try
		{
			// Comparing with the pending value rather than CurrentState means repeating the
			// waiting value does not restart its timer.
			if (EqualityComparer<T>.Default.Equals(_pendingState, newState))
			{
				return;
			}
            
			_pendingState = newState;
            
			_cts?.Cancel();
			_cts?.Dispose();
            
			var cts = new CancellationTokenSource();
			_cts = cts;
            
			// The task is not awaited, so the lock is released at once; handler exceptions are
			// logged inside DebounceAsync.
			_ = DebounceAsync(newState, cts.Token);
		}
		finally
		{
			_lock.Release();
		}
	}
    
	private async Task DebounceAsync(T state, CancellationToken cancellationToken)
	{
		try
		{
			await Task.Delay(DebounceTime, cancellationToken);
            
			if (!cancellationToken.IsCancellationRequested)
			{
				CurrentState = state;
                
				if (StateChangedAsync != null)
				{
					try
					{
						await StateChangedAsync(state);
						
					}
					catch (Exception e)
					 {
						 _logger.LogError(e, "Error in StateChangedAsync handler");
					 }
				}
			}
		}
		catch (OperationCanceledException)
		{
			// Ignore
		}
	}
    
	public void Dispose()
	{
		_cts?.Cancel();
		_cts?.Dispose();
		_lock.Dispose();
	}
}
