/*
 * Drives one stereo camera through its lifetime for a subclass that supplies the capture settings
 * and the frame loop. RunAsync opens the camera with those settings, turns on positional tracking
 * and scales the left lens calibration to the output size. It then calls the subclass's setup,
 * followed by its collection loop with a scoped database context. However the run ends, it clears
 * IsReady, sets IsStopped and completes Broker, so subscribers see the end of the stream.
 */
using Microsoft.Extensions.Options;
using Fenlevan.Edge.Algorithm.Models;
using Fenlevan.Edge.Server.Database;
using Fenlevan.Edge.Server.Hardware.Models;
using Fenlevan.Edge.Server.Helpers;
using Fenlevan.Edge.Server.Options;
using Fenlevan.Edge.Server.StateManagement.Models;
using sl;
using ILogger = Microsoft.Extensions.Logging.ILogger;

namespace Fenlevan.Edge.Server.Hardware;

/// <summary>
/// One opened camera: opens it from the settings of the subclass, starts tracking, lets the subclass set
/// itself up and then publishes its frames through Broker until collection ends.
/// </summary>
public abstract class CameraInstance
{
    /// <summary>
    /// None is what CameraPool reports for a serial number with no running instance.
    /// </summary>
    public enum CameraMode { None, Forward, Backward }

    private readonly DeviceProperties _device;
    private readonly IServiceProvider _serviceProvider;

    protected ILogger Logger { get; set; }
    protected Camera Zed { get; }
    protected FeatureFlags FeatureFlags { get; }
    protected internal CameraIntrinsic? IntrinsicParameters { get; private set; }
    /// <summary>
    /// Subscribers receive the frames a subclass publishes here; RunAsync completes it when the run
    /// ends.
    /// </summary>
    protected internal PooledEventBroker<IFrameData, FrameData> Broker { get; } = new();
    /// <summary>
    /// Created anew for each instance, so a restarted camera gets a different id.
    /// </summary>
    protected Guid CameraSessionId { get; } = Guid.NewGuid();
    protected Resolution Resolution { get; private set; }
    /// <summary>
    /// The configured skew rotation, or null when the camera has no stored configuration.
    /// </summary>
    protected System.Numerics.Quaternion? Skew { get; private set; }

    /// <summary>
    /// Output frame size in pixels; the intrinsics are scaled to it from the lens calibration.
    /// </summary>
    protected abstract int WIDTH { get; }
    protected abstract int HEIGHT { get; }
    protected abstract float DepthMinDistance { get; }
    protected abstract float DepthMaxDistance { get; }
    protected abstract int Fps { get; }
    protected abstract RESOLUTION? ZedResolution { get; }
    protected abstract string? SvoFile { get; }
    public abstract CameraMode Mode { get; }

    /// <summary>
    /// True from the end of initialization until collection stops.
    /// </summary>
    public bool IsReady { get; private set; }

    /// <summary>
    /// Set before the subscribers are completed; a subscription made after that is never completed.
    /// </summary>
    internal bool IsStopped { get; private set; }

    /// <summary>
    /// Only builds the camera object for the device id; nothing is opened until RunAsync.
    /// </summary>
    protected CameraInstance(DeviceProperties device, IServiceProvider serviceProvider)
    {
        _device = device;
        _serviceProvider = serviceProvider;
        Logger = serviceProvider.GetRequiredService<ILogger<CameraInstance>>();
        FeatureFlags = serviceProvider.GetRequiredService<IOptions<FeatureFlags>>().Value;
        Zed = new Camera(device.id);
    }

    protected abstract Task InitializeInternalAsync(IAppState appState, ICameraConfiguration configuration);

    protected abstract Task CollectFrameDataAsync(IAppState appState, ApplicationDbContext context, CancellationToken cancellationToken);

    /// <summary>
    /// Runs the camera until cancelled or collection ends; subscribers are completed when it stops.
    /// </summary>
    public async Task RunAsync(CancellationToken cancellationToken)
    {
        var appState = _serviceProvider.GetRequiredService<IAppState>();
        // Matches the stored configuration by serial number; the result is null when none is
        // stored.
        var configuration = appState.CameraConfigurations.FirstOrDefault(c => (uint)c.SerialNumber == _device.sn);
        try
        {
            // Positions are metres in x right, y down, z forward (CoordinateSystem.RightHandedYDown).
            var initParameters = new InitParameters
            {
                serialNumber = _device.sn,
                cameraFPS = Fps,
                coordinateUnits = UNIT.METER,
                coordinateSystem = COORDINATE_SYSTEM.IMAGE,
                depthMinimumDistance = DepthMinDistance,
                depthMaximumDistance = DepthMaxDistance,
            };
            if (ZedResolution is { } resolution) initParameters.resolution = resolution;
            // A non-empty recording path replaces live capture, so the same instance can replay a
            // file.
            if (!string.IsNullOrEmpty(SvoFile))
            {
                initParameters.inputType = INPUT_TYPE.SVO;
                initParameters.pathSVO = SvoFile;
            }

            // On an open failure the camera is closed and the method returns, but the finally
            // block still runs, so subscribers are completed.
            var err = Zed.Open(ref initParameters);
            if (err != ERROR_CODE.SUCCESS)
            {
                Logger.LogError("Failed to open camera {serial}: {err}", _device.sn, err);
                Zed.Close();
                return;
            }

            var trackingParameters = new PositionalTrackingParameters();
            // A tracking failure is only logged, and the run goes on without tracking.
            err = Zed.EnablePositionalTracking(ref trackingParameters);
            if (err != ERROR_CODE.SUCCESS)
            {
                Logger.LogWarning("Failed to enable positional tracking on camera {serial}: {err}", _device.sn, err);
            }

            // Frames are retrieved at WIDTH x HEIGHT; intrinsics and detection boxes are scaled from the
            // camera's own resolution to it.
            Resolution = new Resolution(WIDTH, HEIGHT);
            var leftCam = Zed.GetCameraInformation().cameraConfiguration.calibrationParameters.leftCam;
            // Example: a 1280 by 720 calibration with WIDTH 640 and HEIGHT 360 gives both scales
            // 0.5, so fx 700 becomes 350 and cx 640 becomes 320.
            var widthScale = WIDTH / (float)leftCam.resolution.width;
            var heightScale = HEIGHT / (float)leftCam.resolution.height;
            IntrinsicParameters = new CameraIntrinsic(leftCam.fx * widthScale, leftCam.fy * heightScale,
                leftCam.cx * widthScale, leftCam.cy * heightScale, leftCam.disto, WIDTH, HEIGHT, heightScale, widthScale);
            Skew = configuration is null ? null : (System.Numerics.Quaternion)configuration.Skew;

            await InitializeInternalAsync(appState, configuration!);

            Logger.LogInformation("Camera {serial} ({model}) started as {type}", _device.sn, _device.cameraModel, GetType().Name);
            IsReady = true;
            // The scope gives the collection loop its own database context, which is disposed when
            // the loop returns.
            using var scope = _serviceProvider.CreateScope();
            await CollectFrameDataAsync(appState, scope.ServiceProvider.GetRequiredService<ApplicationDbContext>(), cancellationToken);
        }
        catch (Exception ex)
        {
            // Any failure, in setup or in collection, is logged and the camera is closed.
            Logger.LogError(ex, "Camera {serial} failed", _device.sn);
            Zed.Close();
        }
        finally
        {
            // IsReady is cleared first, so WaitForCameraReady stops reporting this instance as
            // ready.
            IsReady = false;
            IsStopped = true;
            await Broker.CompleteAsync();
            Logger.LogInformation("Camera {serial} stopped", _device.sn);
        }
    }
}
