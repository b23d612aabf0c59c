/*
 * Derives a confirmed vehicle motion state from raw updates. Each update goes to two debouncers,
 * built with different debounce times: 15 s for Static and 5 s for Moving. Each debouncer's
 * callback passes only its own target state through. A confirmation that differs from
 * CurrentMotionState replaces it under a lock and then fires MotionStateChangedAsync.
 */
using Fenlevan.Edge.GraphQL;
using Fenlevan.Edge.Server.StateManagement.Models;

namespace Fenlevan.Edge.Server.Modules;

public class IdleStateManager : IDisposable
{
    private readonly DebounceState<VehicleMotionState> _staticDebounce;

    private readonly DebounceState<VehicleMotionState> _movingDebounce;

    private readonly TimeSpan _staticDebounceTime = TimeSpan.FromSeconds(15);

    private readonly TimeSpan _movingDebounceTime = TimeSpan.FromSeconds(05);

    private readonly object _lock = new();

    private readonly ILogger<IdleStateManager> _logger;

    public VehicleMotionState CurrentMotionState { get; private set; }

    public Func<VehicleMotionState, Task>? MotionStateChangedAsync;

    public IdleStateManager(ILogger<IdleStateManager> logger, IAppState appState)
    {
        _logger = logger;

        // Starts as Static while both debouncers start at Unknown, so a first confirmed Static
        // does not fire the handler.
        CurrentMotionState = VehicleMotionState.Static;

        // static state debouncer
        _staticDebounce = new(_logger, initialState: VehicleMotionState.Unknown, debounceTime: _staticDebounceTime);
        _staticDebounce.StateChangedAsync = (state) => OnStateConfirmed(state, VehicleMotionState.Static);

        // moving state debouncer
        _movingDebounce = new(_logger, initialState: VehicleMotionState.Unknown, debounceTime: _movingDebounceTime);
        _movingDebounce.StateChangedAsync = (state) => OnStateConfirmed(state, VehicleMotionState.Moving);
    }

    public async Task UpdateMotionStateAsync(VehicleMotionState newState)
    {
        // Both debouncers receive every update, one after the other.
        await _staticDebounce.UpdateStateAsync(newState);

        await _movingDebounce.UpdateStateAsync(newState);
    }

    private async Task OnStateConfirmed(VehicleMotionState state, VehicleMotionState expectedState)
    {
        if (state != expectedState) return;

        lock (_lock)
        {
            // Checking and setting inside the lock lets only one confirmation announce a given
            // transition. For example, with Static current, a Moving confirmation sets Moving and
            // fires once; a repeated Moving confirmation returns here.
            if (CurrentMotionState == state) return;

            CurrentMotionState = state;
        }

        // The handler runs outside the lock because C# does not allow await inside a lock block.
        if (MotionStateChangedAsync != null)
        {
            try
            {
                await MotionStateChangedAsync.Invoke(state);
            }
            catch (Exception ex)
            {
                // Handler exceptions are logged and not rethrown, so they do not reach the
                // debouncer.
                _logger.LogError(ex, "Error in MotionStateChanged handler");
            }
        }
    }

    public void Dispose()
    {
        _staticDebounce?.Dispose();
        _movingDebounce?.Dispose();
    }
}
