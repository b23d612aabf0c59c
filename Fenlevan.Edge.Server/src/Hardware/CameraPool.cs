/*
 * Supervises the connected cameras from a background loop. Every two seconds the loop lists the
 * devices, records their properties and makes sure each has a running CameraInstance of the type
 * its stored configuration selects. Running instances are kept by serial number together with
 * their cancellation source and run task. The public methods look them up there to report the
 * mode, wait for readiness, subscribe to frames or hand out a typed instance. When the host stops,
 * the loop ends and every instance is stopped in turn.
 */
using System.Collections.Concurrent;
using System.Threading.Channels;
using Microsoft.Extensions.Options;
using Fenlevan.Edge.Server.GraphQL.Client.Inputs;
using Fenlevan.Edge.Server.Hardware.Models;
using Fenlevan.Edge.Server.Helpers;
using Fenlevan.Edge.Server.Modules.LoadDetection;
using Fenlevan.Edge.Server.Options;
using Fenlevan.Edge.Server.StateManagement.Models;
using sl;

namespace Fenlevan.Edge.Server.Hardware;

/// <summary>
/// Finds the connected cameras and keeps one running instance per camera, of the type its stored
/// configuration asks for. An instance that stops, or whose wanted type changed, is replaced on the
/// next pass.
/// </summary>
public class CameraPool(
    ILogger<CameraPool> logger,
    IServiceProvider serviceProvider,
    IAppState appState,
    IOptions<FeatureFlags> options) : BackgroundService
{
    private const string MANUFACTURER = "Stereolabs";
    private static readonly TimeSpan SUPERVISE_INTERVAL = TimeSpan.FromSeconds(2);

    private readonly FeatureFlags _featureFlags = options.Value;
    /// <summary>
    /// Filled by serial number the first time a camera is seen; later passes keep that first entry.
    /// </summary>
    private readonly ConcurrentDictionary<uint, CameraProperties> _properties = new();
    private readonly ConcurrentDictionary<uint, RunningCamera> _cameras = new();

    /// <summary>
    /// Returns a copy, so callers can enumerate it while the loop keeps adding entries.
    /// </summary>
    public Dictionary<uint, CameraProperties> GetAllCameraProperties() => new(_properties);

    public CameraInstance.CameraMode GetMode(uint serialNumber)
        => _cameras.TryGetValue(serialNumber, out var camera) ? camera.Instance.Mode : CameraInstance.CameraMode.None;

    /// <summary>
    /// False when the camera has no running instance within the timeout or the token is cancelled.
    /// </summary>
    public async Task<bool> WaitForCameraReady(uint serialNumber, TimeSpan timeout, CancellationToken cancellationToken)
    {
        // The instance is polled every 100 milliseconds until the deadline; a camera that becomes
        // ready in time returns true.
        var end = DateTime.UtcNow + timeout;
        while (!cancellationToken.IsCancellationRequested)
        {
            if (_cameras.TryGetValue(serialNumber, out var camera) && camera.Instance.IsReady) return true;
            if (DateTime.UtcNow >= end) break;
            // Cancellation ends the delay without throwing, and the loop condition then leads to a
            // false result.
            await Task.Delay(100, cancellationToken).ConfigureAwait(ConfigureAwaitOptions.SuppressThrowing);
        }

        return false;
    }

    /// <summary>
    /// Null when the camera has no running instance; the subscription is completed when the instance stops.
    /// </summary>
    public async Task<IAsyncDisposable?> SubscribeAsync(uint serialNumber, ChannelWriter<IContext<IFrameData>> writer)
    {
        if (!_cameras.TryGetValue(serialNumber, out var camera)) return null;
        var subscription = await camera.Instance.Broker.Subscribe(writer, serialNumber);
        // The instance sets IsStopped before completing its subscribers, so a subscription made
        // before the stop will be completed later. One made after the stop never would be, so it
        // is disposed and null is returned.
        if (!camera.Instance.IsStopped) return subscription;
        await subscription.DisposeAsync();
        return null;
    }

    protected override async Task ExecuteAsync(CancellationToken stoppingToken)
    {
        // Yields so that the host's startup is not held up by the first device scan.
        await Task.Yield();
        while (!stoppingToken.IsCancellationRequested)
        {
            try
            {
                foreach (var device in Camera.GetDeviceList(out _))
                {
                    _properties.TryAdd(device.sn, new CameraProperties(device.sn, device.cameraModel, MANUFACTURER));
                    var wanted = GetInstanceType(device.sn);
                    if (_cameras.TryGetValue(device.sn, out var camera))
                    {
                        // A running instance of the wanted type is kept; an ended run or a changed
                        // configuration leads to a replacement.
                        if (!camera.Run.IsCompleted && camera.Instance.GetType() == wanted) continue;
                        // The old instance is fully stopped before the new one is created, so two
                        // instances never hold the same camera at once.
                        await camera.StopAsync();
                        logger.LogInformation("Restarting camera {serial} as {type}", device.sn, wanted.Name);
                    }

                    // Every instance type needs a constructor that takes the device properties and
                    // the service provider.
                    var instance = (CameraInstance)Activator.CreateInstance(wanted, device, serviceProvider)!;
                    var cancellation = CancellationTokenSource.CreateLinkedTokenSource(stoppingToken);
                    // The run task is started without a token, so it always runs and RunAsync's
                    // cleanup always happens; the linked source lets either a host stop or
                    // StopAsync cancel it.
                    _cameras[device.sn] = new RunningCamera(instance, cancellation, Task.Run(() => instance.RunAsync(cancellation.Token), CancellationToken.None));
                }
            }
            catch (Exception ex)
            {
                // A failing pass is logged, and the work is tried again on the next interval.
                logger.LogError(ex, "Error supervising cameras");
            }

            await Task.Delay(SUPERVISE_INTERVAL, stoppingToken).ConfigureAwait(ConfigureAwaitOptions.SuppressThrowing);
        }

        foreach (var camera in _cameras.Values)
        {
            await camera.StopAsync();
        }
    }

    /// <summary>
    /// Positioning for the camera configured for it; a forward-facing camera with a stored configuration
    /// becomes the load detection camera the detector type selects; every other camera is a default one.
    /// </summary>
    private Type GetInstanceType(uint serialNumber)
    {
        // Example: a stored configuration with positioning enabled yields a positioning camera
        // even when it is forward facing, because positioning is checked first.
        var configuration = appState.CameraConfigurations.FirstOrDefault(c => (uint)c.SerialNumber == serialNumber);
        if (configuration is null) return typeof(DefaultCameraInstance);
        if (configuration.PositioningEnabled) return typeof(PositioningCameraInstance);
        if (configuration.Orientation != CameraSetupInput.CameraOrientation.ForwardFacing) return typeof(DefaultCameraInstance);
        return _featureFlags.LoadDetectionCamera.DetectorType == LoadDetectorType.OnForks
            ? typeof(OnForksLoadDetectionCameraInstance)
            : typeof(InCabLoadDetectionCameraInstance);
    }

    private sealed record RunningCamera(CameraInstance Instance, CancellationTokenSource Cancellation, Task Run)
    {
        public async Task StopAsync()
        {
            // Cancels, waits for the run to end while ignoring its exception, and only then
            // disposes the source the run was using.
            await Cancellation.CancelAsync();
            await Run.ConfigureAwait(ConfigureAwaitOptions.SuppressThrowing);
            Cancellation.Dispose();
        }
    }

    /// <summary>
    /// Null when the serial number has no instance, or when its instance is of another type.
    /// </summary>
    public PositioningCameraInstance? GetPositioningCamera(uint serialNumber)
        => _cameras.TryGetValue(serialNumber, out var camera) ? camera.Instance as PositioningCameraInstance : null;

    public DefaultCameraInstance? GetDefaultCamera(uint serialNumber)
        => _cameras.TryGetValue(serialNumber, out var camera) ? camera.Instance as DefaultCameraInstance : null;
}
