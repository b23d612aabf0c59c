/*
 * Runs a hosted loop that finds the forward-facing camera not used for positioning, subscribes to
 * its frames and turns each frame into one occupied-or-not vote. Each frame is sampled on a
 * 4-pixel grid and segmented for near blockers, and the share of blocker cells inside the fork
 * region's box is compared with LoadOccupancyThreshold. The votes and _hasLoad live for the whole
 * engine and carry over resubscriptions, and VehicleEventState hears of each flip. The
 * segmentation is initialized for each subscription before any of its frames are read.
 */
using System.Threading.Channels;
using Fenlevan.Edge.Algorithm.Interfaces;
using Fenlevan.Edge.Server.Database.ValueObjects;
using Fenlevan.Edge.Server.Hardware;
using Fenlevan.Edge.Server.Hardware.Models;
using Fenlevan.Edge.Server.Helpers;
using Fenlevan.Edge.Server.Options;
using Fenlevan.Edge.Server.StateManagement.Models;
using Fenlevan.Edge.Server.Synchronization.Producers;
using Microsoft.Extensions.Options;

namespace Fenlevan.Edge.Server.Modules.LoadDetection;

/// <summary>
/// Watches the load area in front of the forward camera: a frame is occupied when at least
/// LoadOccupancyThreshold percent of the area is a near blocker of the depth segmentation, and the
/// load changes when LoadRatio of the last LoadWindow frames agree.
/// </summary>
public class InCabLoadDetectionEngine : BackgroundService, ILoadDetectionEngine
{
    private readonly ILogger<InCabLoadDetectionEngine> _logger;
    private readonly CameraPool _cameraPool;
    private readonly IServiceProvider _serviceProvider;
    private readonly FeatureFlags _featureFlags;
    private readonly IDepthSegmentation _segmentation;

    // Constants
    private const float MAX_DISTANCE = 3.5f;
    private const float FLOOD_FILL_THRESHOLD = 0.1f;
    private const int FRAME_DATA_CAPACITY = 4;
    private const int SEGMENTATION_STEP = 4;

    /// <summary>
    /// Ring buffer of the last LoadWindow votes; it starts all false, so a new engine reports a
    /// pickup only after enough occupied frames arrive.
    /// </summary>
    private readonly bool[] _occupancyHistory;
    private int _historyIndex;
    private bool _hasLoad;

    public LoadDetectorType Type => LoadDetectorType.InCab;

    public InCabLoadDetectionEngine(
        ILogger<InCabLoadDetectionEngine> logger,
        CameraPool pool,
        IOptions<FeatureFlags> options,
        IServiceProvider serviceProvider,
        IDepthSegmentation segmentation)
    {
        _logger = logger;
        _cameraPool = pool;
        _serviceProvider = serviceProvider;
        _featureFlags = options.Value;
        _segmentation = segmentation;
        // At least one slot, because an empty array would make the index wrap divide by zero.
        _occupancyHistory = new bool[Math.Max(1, _featureFlags.LoadWindow)];
    }

    protected override async Task ExecuteAsync(CancellationToken stoppingToken)
    {
        // Yields so the host's start-up continues before the loop's first synchronous work.
        await Task.Yield();
        while (!stoppingToken.IsCancellationRequested)
        {
            try
            {
                var eventState = _serviceProvider.GetRequiredService<VehicleEventState>();
                // A new scope each pass reads the camera configurations again, so a changed setup
                // is used once the current subscription ends or fails.
                using var scope = _serviceProvider.CreateScope();
                var appState = scope.ServiceProvider.GetRequiredService<IAppState>();

                var config = appState.CameraConfigurations.FirstOrDefault(s => !s.PositioningEnabled && s.Orientation == GraphQL.Client.Inputs.CameraSetupInput.CameraOrientation.ForwardFacing);
                if (config == null)
                {
                    await Task.Delay(2000, stoppingToken);
                    continue;
                }

                var serial = (uint)config.SerialNumber;
                // No extra delay here, since the wait itself can take up to ten seconds.
                if (!await _cameraPool.WaitForCameraReady(serial, TimeSpan.FromSeconds(10), stoppingToken)) continue;

                // Blockers are searched up to the end of the forks when it is configured.
                _segmentation.Initialize(config.MaxForkDistance ?? MAX_DISTANCE, FLOOD_FILL_THRESHOLD, false);

                // A channel per subscription: ending a subscription completes its channel.
                var channel = Channel.CreateBounded<IContext<IFrameData>>(
                    new BoundedChannelOptions(FRAME_DATA_CAPACITY) { FullMode = BoundedChannelFullMode.DropOldest },
                    item => item.Dispose());
                // Capacity four with DropOldest keeps the newest frames when processing lags, and
                // each dropped frame is disposed by the channel's callback.
                await using var subscription = await _cameraPool.SubscribeAsync(serial, channel.Writer);
                if (subscription == null)
                {
                    await Task.Delay(2000, stoppingToken);
                    continue;
                }

                await foreach (var context in channel.Reader.ReadAllAsync(stoppingToken))
                {
                    using (context)
                    {
                        // The fork region comes from the configuration read at subscribe time.
                        if (context.Data != null) await ProcessFrameAsync(context.Data, config.ForkRoi, eventState);
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Error in load detection loop");
                await Task.Delay(2000, stoppingToken);
            }
        }
    }

    /// <summary>
    /// The load area is the bounding box of the fork region, or the whole frame without one.
    /// </summary>
    internal async Task ProcessFrameAsync(IFrameData data, Vector2[] roi, VehicleEventState eventState)
    {
        // A skipped frame leaves the votes untouched.
        if (!data.HasDepth || !data.HasLeftImage) return;
        // Segmentation runs on every SEGMENTATION_STEP-th pixel of every SEGMENTATION_STEP-th row.
        int fullWidth = data.Resolution.width, channels = data.LeftImage.Length / (fullWidth * data.Resolution.height);
        // Integer division drops partial blocks, so a width of 1282 gives 320 columns; channels
        // come from the image size, so a 1280×720 image of 3,686,400 bytes gives 4.
        int width = fullWidth / SEGMENTATION_STEP, height = data.Resolution.height / SEGMENTATION_STEP;
        var depth = new float[width * height];
        var image = new byte[width * height * channels];
        for (int y = 0, i = 0; y < height; y++)
        for (int x = 0; x < width; x++, i++)
        {
            // Top-left pixel of each block: at width 1280, cell x 2, y 1 reads pixel 1·4·1280 +
            // 2·4 = 5128.
            int source = y * SEGMENTATION_STEP * fullWidth + x * SEGMENTATION_STEP;
            depth[i] = data.DepthMap[source];
            Array.Copy(data.LeftImage, source * channels, image, i * channels, channels);
        }
        var (_, _, blockers) = _segmentation.ProcessFrame(depth, image, width, height, channels);

        int minX = 0, minY = 0, maxX = width - 1, maxY = height - 1;
        if (roi is { Length: > 0 })
        {
            // Region points are full-resolution pixels, turned into cell indices and clamped, so X
            // from 100 to 500 gives columns 25 to 125; a region wholly off the grid leaves min
            // above max, total stays 0 and the frame votes empty.
            minX = Math.Max(minX, (int)roi.Min(p => p.X) / SEGMENTATION_STEP);
            minY = Math.Max(minY, (int)roi.Min(p => p.Y) / SEGMENTATION_STEP);
            maxX = Math.Min(maxX, (int)roi.Max(p => p.X) / SEGMENTATION_STEP);
            maxY = Math.Min(maxY, (int)roi.Max(p => p.Y) / SEGMENTATION_STEP);
        }

        int occupied = 0, total = 0;
        for (int y = minY; y <= maxY; y++)
        for (int x = minX; x <= maxX; x++, total++)
            if (blockers[y, x]) occupied++;
        // For example, 600 blocker cells out of 2,000 gives 30%.
        float occupancy = total > 0 ? 100f * occupied / total : 0;

        _occupancyHistory[_historyIndex] = occupancy >= _featureFlags.LoadOccupancyThreshold;
        _historyIndex = (_historyIndex + 1) % _occupancyHistory.Length;
        // With LoadWindow 10 and LoadRatio 0.6, a pickup needs 6 occupied votes among the last 10
        // and a drop needs 6 empty ones; between those counts the state holds.
        int loaded = _occupancyHistory.Count(o => o);

        // Either way the change needs LoadRatio of the window, so shorter spikes change nothing.
        if (!_hasLoad && (float)loaded / _occupancyHistory.Length >= _featureFlags.LoadRatio)
        {
            _hasLoad = true;
            _logger.LogInformation("Load picked up ({occupancy:F0}% occupied)", occupancy);
            // Awaited before the next frame is read, so pickups and drops are raised in order.
            await eventState.LoadPickedUp();
        }
        else if (_hasLoad && (float)(_occupancyHistory.Length - loaded) / _occupancyHistory.Length >= _featureFlags.LoadRatio)
        {
            _hasLoad = false;
            _logger.LogInformation("Load dropped off ({occupancy:F0}% occupied)", occupancy);
            await eventState.LoadDroppedOff();
        }
    }
}
