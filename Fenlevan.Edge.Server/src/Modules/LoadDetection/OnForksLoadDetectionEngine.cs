/*
 * Runs as a hosted background loop that decides, from a forward-facing camera's point cloud,
 * whether a load sits on the forks. Each pass finds a camera configuration without positioning,
 * waits for that camera, subscribes through a bounded channel and hands every frame to
 * ProcessFrameAsync. That method asks DetectLoad for a per-frame yes/no, stores it in a 60-slot
 * ring buffer and raises pick-up or drop-off events on VehicleEventState when the majority flips.
 * The history, mask and current state are instance fields used only from this single loop.
 */
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Hosting;
using Fenlevan.Edge.Server.Hardware.Models;
using Fenlevan.Edge.Server.Helpers;
using Fenlevan.Edge.Server.Database.ValueObjects;
using System.Threading.Channels;
using Fenlevan.Edge.Server.Hardware;
using Microsoft.Extensions.Options;
using Fenlevan.Edge.Server.Options;
using Fenlevan.Edge.Server.Synchronization.Producers;
using Microsoft.Extensions.DependencyInjection;
using Fenlevan.Edge.Server.StateManagement.Models;
using Vector3 = System.Numerics.Vector3;

namespace Fenlevan.Edge.Server.Modules.LoadDetection;
public class OnForksLoadDetectionEngine : BackgroundService, ILoadDetectionEngine
{
    /// <summary>
    /// Per-frame outcome of DetectLoad: the decision, the number of matching points and their share
    /// of the sampled points.
    /// </summary>
    private record LoadDetectionResult(bool HasLoad, int LoadPointsCount, float Density);

    private readonly ILogger<OnForksLoadDetectionEngine> _logger;
    private readonly CameraPool _cameraPool;
    private readonly IServiceProvider _serviceProvider;
    private readonly FeatureFlags _featureFlags;
    private readonly IAppState _appState;
    // Old data is disposed when the channel is full.
    private Channel<IContext<IFrameData>> _frameDataChannel;

    // Constants
    private const float MAX_DISTANCE = 3.5f;
    /// <summary>
    /// A frame counts as loaded when at least this share of region points match, e.g. 300 of 1000
    /// gives 0.30, which is loaded.
    /// </summary>
    private const float MIN_DENSITY = 0.27f;
    private const int WINDOW_SIZE = 60;
    private const int FRAME_DATA_CAPACITY = 4;

    /// <summary>
    /// Ring buffer of per-frame decisions, written at _historyIndex and wrapping modulo
    /// WINDOW_SIZE.
    /// </summary>
    private readonly bool[] _loadHistory = new bool[WINDOW_SIZE];
    
    /// <summary>
    /// One byte per point, allocated from the first usable frame's point count and reused
    /// afterwards.
    /// </summary>
    private byte[] _densityMask;
    private int _historyIndex;
    /// <summary>
    /// Debounced state, starting false, so the first event raised can only be LoadPickedUp.
    /// </summary>
    private bool _hasLoad;

    public LoadDetectorType Type => LoadDetectorType.OnForks;

    public OnForksLoadDetectionEngine(
        ILogger<OnForksLoadDetectionEngine> logger,
        CameraPool pool,
        IOptions<FeatureFlags> options,
        IServiceProvider serviceProvider,
        IAppState appState)
    {
        _logger = logger;
        _cameraPool = pool;
        _serviceProvider = serviceProvider;
        _appState = appState;
        _featureFlags = options.Value;
    }

    protected override async Task ExecuteAsync(CancellationToken stoppingToken)
    {
        // Lets the host's start-up continue before the loop's synchronous work runs.
        await Task.Yield();
        while (!stoppingToken.IsCancellationRequested)
        {
            try
            {
                var eventState = _serviceProvider.GetRequiredService<VehicleEventState>();
                
                using var scope = _serviceProvider.CreateScope();
                // The scope gives a fresh IAppState each pass, so configuration changes are picked
                // up when a subscription ends.
                var appState = scope.ServiceProvider.GetRequiredService<IAppState>();

                var config = appState.CameraConfigurations.FirstOrDefault(s => !s.PositioningEnabled && s.Orientation == GraphQL.Client.Inputs.CameraSetupInput.CameraOrientation.ForwardFacing);
                if (config == null)
                {
                    // Retries every two seconds until a matching camera exists; cancellation here
                    // is caught below and then ends the while loop.
                    await Task.Delay(2000, stoppingToken);
                    continue;
                }

                if (config.ForkHeight == null || config.ForkRoi == null || config.ForkRoi.Length == 0)
                {
                    await Task.Delay(2000, stoppingToken);
                    continue;
                }
                
                var serial = (uint)config.SerialNumber;
                
                // If the camera is not ready within ten seconds the pass starts over.
                var cameraReady = await _cameraPool.WaitForCameraReady(serial, TimeSpan.FromSeconds(10), stoppingToken);
                if (!cameraReady) continue;

                
                // Dispose frames when dropped due to full channel. One channel per subscription,
                // since ending a subscription completes its channel.
                _frameDataChannel = Channel.CreateBounded<IContext<IFrameData>>(
                    new BoundedChannelOptions(FRAME_DATA_CAPACITY)
                    {
                        FullMode = BoundedChannelFullMode.DropOldest
                    },
                    item => item.Dispose()
                );

                await using var subscription = await _cameraPool.SubscribeAsync((uint)config.SerialNumber, _frameDataChannel.Writer);

                if (subscription == null)
                {
                    continue;
                }

                int frameCount = 0;
                
                // Ends when the channel completes, which happens when the subscription ends,
                // sending control back to re-read the configuration.
                await foreach (var context in _frameDataChannel.Reader.ReadAllAsync(stoppingToken))
                {
                    // A single using here would successfully handle all execution paths
                    using (context) 
                    {
                        if (context.Data != null)
                        {
                            await ProcessFrameAsync(serial, config.ForkHeight.Value, config.ForkRoi, context.Data, eventState);
                        }
                    }
                    frameCount++;
                }
                
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Error in load detection loop");
            }
        }
    }

    private async Task ProcessFrameAsync(uint serial, float forkOffset, Vector2[] roi, IFrameData data, VehicleEventState eventState)
    {
        // Incomplete frames are ignored without touching the history.
        if (!data.HasLeftImage || !data.HasPoints || !data.HasPosition) return;
        // Points holds four floats per pixel, with Y at offset 1 and Z at offset 2.
        if (_densityMask == null) _densityMask = new byte[data.Points.Length / 4];

        var cameraPosition = data.Position.Translation;

        var result = DetectLoad(data.Points, cameraPosition, forkOffset, roi, data.Resolution.width, _densityMask);

        _loadHistory[_historyIndex] = result.HasLoad;
        _historyIndex = (_historyIndex + 1) % WINDOW_SIZE;

        int loadCount = 0;
        foreach (var val in _loadHistory) if (val) loadCount++;
        
        // True when at least 30 of the last 60 frames were loaded.
        bool isLoadedMajority = loadCount >= (WINDOW_SIZE / 2);

        // State transitions
        if (isLoadedMajority && !_hasLoad)
        {
            // Saturating the history adds hysteresis: after a pick-up, a drop-off needs 31
            // unloaded frames to bring the count below 30, and after a drop-off a pick-up needs 30
            // loaded frames.
            Array.Fill(_loadHistory, true);
            _hasLoad = true;
            
            await eventState.LoadPickedUp();
        }
        else if (!isLoadedMajority && _hasLoad)
        {
            Array.Fill(_loadHistory, false);
            _hasLoad = false;
            
            await eventState.LoadDroppedOff();
        }
    }

    private static LoadDetectionResult DetectLoad(float[] pts, Vector3 cameraPosition, float forkOffset, Vector2[] roi, int width, Span<byte> mask)
    {
        int total = pts.Length / 4;
        int count = 0;
        int sampled = 0;

        // roi[0] is taken as the top-left and roi[2] as the bottom-right pixel corner, with
        // inclusive bounds.
        int minX = (int)roi[0].X;
        int minY = (int)roi[0].Y;
        int maxX = (int)roi[2].X;
        int maxY = (int)roi[2].Y;

        for (int i = 0; i < total; i++)
        {
            // Points are in row-major pixel order, so index 1285 with width 640 is x 5, y 2.
            int x = i % width;
            int y = i / width;

            if (x < minX || x > maxX || y < minY || y > maxY)
            {
                mask[i] = 0;
                continue;
            }
            
            sampled++;
            
            float relY = pts[i * 4 + 1] - cameraPosition.Y;
            float relZ = pts[i * 4 + 2] - cameraPosition.Z;

            // A point matches when it lies at or below the fork offset in Y relative to the camera
            // and no more than MAX_DISTANCE ahead in Z.
            if (relY <= forkOffset && relZ <= MAX_DISTANCE)
            {
                mask[i] = 1;
                count++;
            }
            else
            {
                mask[i] = 0;
            }
        }

        // An empty region gives density 0 and so no load.
        float density = sampled > 0 ? (float)count / sampled : 0;
        return new LoadDetectionResult(density >= MIN_DENSITY, count, density);
    }
}
