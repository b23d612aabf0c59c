/*
 * Runs a background loop that finds the camera flagged for positioning, waits until it is ready
 * and subscribes to its frames through a bounded channel. Each frame's camera pose is turned into
 * a vehicle pose using offsets derived from the camera mounting and the vehicle registration. The
 * frame's data is then written into the shared app state, sent to telemetry and fed to the idle
 * tracker. A throttled status update is published, and an audible alert tracks the nearest
 * detected person. The idle tracker's callback turns motion changes into idle start and end
 * events.
 */
using HotChocolate.Subscriptions;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Fenlevan.Edge.GraphQL;
using Fenlevan.Edge.Server.Extensions;
using Fenlevan.Edge.Server.Hardware;
using Fenlevan.Edge.Server.Hardware.Models;
using Fenlevan.Edge.Server.Helpers;
using Fenlevan.Edge.Server.Hubs;
using Fenlevan.Edge.Server.Modules;
using Fenlevan.Edge.Server.Options;
using Fenlevan.Edge.Server.StateManagement.Models;
using Fenlevan.Edge.Server.Synchronization.Producers;
using System.Diagnostics;
using System.Numerics;
using System.Threading.Channels;

namespace Fenlevan.Edge.Server.StateManagement;

public partial class AppStateManager(
    ILogger<AppStateManager> logger,
    IAppState appState,
    ITopicEventSender eventSender,
    VehicleEventState eventState,
    VehicleTelemetryProducer vehicleTelemetryProducer,
    CameraPool cameraPool,
    IdleStateManager idleStateManager,
    IOptions<FeatureFlags> options
     ) : BackgroundService
{
    private const int FRAME_DATA_CHANNEL_CAPACITY = 10;
    private static readonly TimeSpan STATUS_UPDATE_INTERVAL = TimeSpan.FromMilliseconds(250);

    /// <summary>
    /// Holds at most ten frames; when a new frame arrives while the channel is full, the oldest one
    /// is discarded, so the handler always works on recent frames.
    /// </summary>
    private static readonly BoundedChannelOptions ChannelOptions = new(FRAME_DATA_CHANNEL_CAPACITY)
    {
        FullMode = BoundedChannelFullMode.DropOldest,
        SingleWriter = true,
        SingleReader = true,
    };

    private readonly ILogger<AppStateManager> _logger = logger;
    private readonly ITopicEventSender _eventSender = eventSender;
    private readonly CameraPool _cameraPool = cameraPool;
    private readonly IAppState _appState = appState;
    private readonly VehicleEventState _eventState = eventState;
    private readonly VehicleTelemetryProducer _vehicleTelemetryProducer = vehicleTelemetryProducer;
    private readonly IdleStateManager _idleStateManager = idleStateManager;
    private readonly FeatureFlags _featureFlags = options.Value;

    /// <summary>
    /// Starts as DateTime.MinValue, so the first status check always publishes.
    /// </summary>
    private DateTime LastStatusTimestamp { get; set; }

    [LoggerMessage(Level = LogLevel.Debug, Message = "Idle state changed: {state}")]
    private partial void LogIdleStateChanged(VehicleMotionState state);
    [LoggerMessage(Level = LogLevel.Warning, Message = "Handling frame {frameId} took {elapsedMilliseconds} ms")]
    private partial void LogHandleFrameDuration(int frameId, double elapsedMilliseconds);
    [LoggerMessage(Level = LogLevel.Warning, Message = "Dropped Frames inside loop at step: {step}")]
    private partial void LogHandleFrameDrop(int step);

    /// <summary>
    /// Filled by CalculateAndSetCameraTransformation and read by
    /// CalculateVehiclePositionFromCameraPosition for every frame; they stay at zero and identity
    /// when there is no registration.
    /// </summary>
    private Vector3 _translationTransformation = Vector3.Zero;
    private Quaternion _rotationTransformation = Quaternion.Identity;

    protected override async Task ExecuteAsync(CancellationToken stoppingToken)
    {
        // Yields first, so the host's start call is not held up by the synchronous setup below.
        await Task.Yield();

        try
        {
            // The callback is attached before any frame is handled, so the first motion change
            // already raises an idle event.
            _idleStateManager.MotionStateChangedAsync = IdleStateManager_MotionStateChanged;
            await _eventState.ApplicationStarted(_appState.LastUpdated);

            while (!stoppingToken.IsCancellationRequested)
            {
                var positioningCamera = _appState.CameraConfigurations.FirstOrDefault(x => x.PositioningEnabled);
                if (positioningCamera is null)
                {
                    // SuppressThrowing keeps cancellation from throwing here; the while condition
                    // then ends the loop instead.
                    await Task.Delay(TimeSpan.FromSeconds(5), stoppingToken).ConfigureAwait(ConfigureAwaitOptions.SuppressThrowing);
                    continue;
                }

                var serialNumber = (uint)positioningCamera.SerialNumber;

                var isCameraReady = await _cameraPool.WaitForCameraReady(serialNumber, TimeSpan.FromSeconds(10), stoppingToken);
                if (!isCameraReady)
                {
                    await Task.Delay(TimeSpan.FromSeconds(5), stoppingToken).ConfigureAwait(ConfigureAwaitOptions.SuppressThrowing);
                    continue;
                }

                if (_appState.Registration is not null)
                {
                    // Recomputed on each pass of the outer loop, so a changed camera or
                    // registration takes effect after a resubscribe.
                    CalculateAndSetCameraTransformation(positioningCamera, _appState.Registration);
                }

                // The drop callback captures this variable, so a dropped frame is logged with the
                // step the handler was on at that moment.
                var step = 0;

                var channel = Channel.CreateBounded<IContext<IFrameData>>(ChannelOptions, item =>
                {
                    LogHandleFrameDrop(step);
                    // Dropped frames are disposed here because they never reach the using below.
                    item.Dispose();
                });

                // If the subscription is null, the outer loop starts over at once. A subscription
                // is disposed when its pass ends, either because the reader completes or because
                // the pass is left.
                await using var subscription = await _cameraPool.SubscribeAsync(serialNumber, channel.Writer);

                if (subscription is not null)
                {
                    var start = 0L;

                    // Passing stoppingToken makes shutdown throw OperationCanceledException here,
                    // and the outer catch absorbs it.
                    await foreach (var contextItem in channel.Reader.ReadAllAsync(stoppingToken))
                    {
                        start = Stopwatch.GetTimestamp();
                        step = 0;

                        // The frame is disposed after each pass, including when a step throws.
                        using var context = contextItem;
                        var data = context.Data;


                        try
                        {
                            var vehiclePosition = CalculateVehiclePositionFromCameraPosition(data.Position);

                            step = 1;

                            await _appState.Set(c =>
                            {
                                c.SetCameraSessionId(data.SessionId);
                                c.SetVehiclePosition(vehiclePosition?.Translation, vehiclePosition?.Rotation);
                                c.SetIsLocalized(data.IsLocalized);
                                c.SetSpeedKph(data.SpeedKph);
                                c.SetOdometryDistance(data.OdometerDistance);
                                c.SetMotionState(data.MotionState);
                            }, false);

                            step = 2;

                            // HasLoad and Username are read from app state after the Set above has
                            // applied this frame's values.
                            await _vehicleTelemetryProducer.CreateTelemetryAsync(data, vehiclePosition, _appState.HasLoad, _appState.Username);

                            step = 3;

                            await _idleStateManager.UpdateMotionStateAsync(data.MotionState);

                            step = 4;

                            await PublishStatusUpdateIfRequiredAsync();

                            step = 5;

                            if (!_featureFlags.BeepConfig.DisableAlert)
                            {
                                PersonAlert(data.DetectedObjects);
                            }

                            var elapsed = Stopwatch.GetElapsedTime(start);

                            if (elapsed > TimeSpan.FromMilliseconds(500))
                            {
                                LogHandleFrameDuration(data.Frame, elapsed.TotalMilliseconds);
                            }
                        }
                        catch (Exception exc) when (exc is not OperationCanceledException)
                        {
                            _logger.LogError(exc, "Error occured while handling frame at step {step}", step);
                        }
                    }
                }
            }
        }
        catch (OperationCanceledException)
        {
        }
        catch (Exception exc)
        {
            _logger.LogError(exc, "Error occured in App State Execute");
        }
        finally
        {
            // Runs after cancellation, after errors and after a normal exit alike, so a stop event
            // always follows the start event.
            await _eventState.ApplicationStopped();

            _logger.LogDebug("Graceful shutdown of App State Manager set Finalized Shutdown events");
        }
    }

    /// <summary>
    /// Only persons within the Far distance count, and the nearest of them sets the level. With Far
    /// 5, Close 3 and Danger 1, a person at 2 gives Fast and one at 4 gives Slow. With no one in
    /// range, the beeper stops.
    /// </summary>
    private void PersonAlert(List<DetectedObject> objects)
    {
        var personWithAlert = objects
            .Where(o => o.Type == sl.OBJECT_CLASS.PERSON
                && o.Distance <= _featureFlags.BeepConfig.Far)
            .OrderBy(o => o.Distance)
            .FirstOrDefault();

        if (personWithAlert is null)
        {
            BeepHelper.Stop();
            return;
        }

        AlertLevel alert = AlertLevel.Slow;

        if (personWithAlert.Distance <= _featureFlags.BeepConfig.Danger)
        {
            alert = AlertLevel.Danger;
        }
        else if (personWithAlert.Distance <= _featureFlags.BeepConfig.Close)
        {
            alert = AlertLevel.Fast;
        }

        BeepHelper.Update(alert);
    }


    public async override Task StartAsync(CancellationToken cancellationToken)
    {
        _logger.LogServiceStarting();
        await base.StartAsync(cancellationToken);
        _logger.LogServiceStarted();
    }

    public async override Task StopAsync(CancellationToken cancellationToken)
    {
        _logger.LogServiceStopping();
        await base.StopAsync(cancellationToken);
        _logger.LogServiceStopped();
    }

    /// <summary>
    /// Every state other than Static is treated as the end of idle.
    /// </summary>
    private async Task IdleStateManager_MotionStateChanged(VehicleMotionState state)
    {
        LogIdleStateChanged(state);

        if (state == VehicleMotionState.Static)
        {
            await _eventState.IdleStarted();
        }
        else
        {
            await _eventState.IdleEnded();
        }
    }

    private void CalculateAndSetCameraTransformation(ICameraConfiguration cameraConfiguration, IRegistrationState registrationState)
    {
        // This puts the camera offset relative to the vehicle centre. For example, Offset.X 1.5
        // with Width 2 gives 0.5, and Offset.Z 3 with Length 4 gives 1.
        var distanceWidth = cameraConfiguration.Offset.X - (float)registrationState.Width / 2;
        var distanceTop = cameraConfiguration.Offset.Z - (float)registrationState.Length / 2;

        // The vertical component is kept at zero, so only the X and Z offsets shift the position.
        var height = 0;

        _translationTransformation = new Vector3(distanceWidth, height, distanceTop);
        _rotationTransformation = Quaternion.Inverse(cameraConfiguration.Rotation);
    }

    private Spatial.Position? CalculateVehiclePositionFromCameraPosition(Spatial.Position? position)
    {
        // A frame without a pose gives a null vehicle position, which is then passed on as null
        // translation and rotation.
        if (position is null) return null;

        // The translation offset is rotated into vehicle axes before being added, and the
        // rotation removes the mounting rotation.
        var rotation = position.Rotation * _rotationTransformation;
        var translation = position.Translation + Vector3.Transform(_translationTransformation, rotation);

        return new Spatial.Position(position.CoordinateSystem, translation, rotation);
    }

    private ValueTask PublishStatusUpdateIfRequiredAsync(bool forceSend = false)
    {
        var currentTimestamp = TimeProvider.System.GetUtcDateTime();
        // The check uses a strict "less than" against 250 ms. After a send at time T, a frame at
        // T+200 ms sends nothing, while one at T+260 ms sends and moves the timestamp forward.
        var shouldSendUpdate = forceSend || LastStatusTimestamp + STATUS_UPDATE_INTERVAL < currentTimestamp;

        if (shouldSendUpdate)
        {
            LastStatusTimestamp = currentTimestamp;

            // The status is built from the app state as it stands after this frame's Set, not from
            // the raw frame.
            var status = new VehicleStatus
            {
                Timestamp = currentTimestamp,
                HasLoad = _appState.HasLoad,
                TrackingCameraReady = true,
                IsLocalized = _appState.IsLocalized,
                MotionState = _appState.VehicleMotionState,
                Odometer = _appState.OdometryDistance,
                Speed = _appState.SpeedKph,
                Translation = _appState.VehicleTranslation,
                Rotation = _appState.VehicleRotation,
            };

            // The topic name is taken from StatusHub.VehicleStatus, so subscribers must listen
            // under that same name.
            return _eventSender.SendAsync(nameof(StatusHub.VehicleStatus), status);
        }

        return ValueTask.CompletedTask;
    }
}
