using System.Threading.Channels;
using Microsoft.Extensions.Options;
using Fenlevan.Edge.Algorithm.Helpers;
using Fenlevan.Edge.Algorithm.Interfaces;
using Fenlevan.Edge.Algorithm.Localize;
using Fenlevan.Edge.Algorithm.Models;
using Fenlevan.Edge.Algorithm.Models.PoseOptimization;
using Fenlevan.Edge.Server.Hardware;
using Fenlevan.Edge.Server.Hardware.Models;
using Fenlevan.Edge.Server.Helpers;
using Fenlevan.Edge.Server.Options;
using Fenlevan.Edge.Server.Spatial;
using Fenlevan.Edge.Server.StateManagement.Models;

namespace Fenlevan.Edge.Server.Modules.Tracking;

/// <summary>
/// Follows the positioning camera: localizes its frames against the site's voxel map and hands
/// accepted poses to the camera, and, unless mapping is disabled, adds the features it sees to the
/// map. Frames are mapped while localized, or while the map is still empty.
/// </summary>
public class CameraMappingEngine(
    ILogger<CameraMappingEngine> logger,
    IAppState appState,
    CameraPool cameraPool,
    VoxelFeatureManager voxelFeatureManager,
    IFeatureExtractor featureExtractor,
    IPoseEstimator poseEstimator,
    IOptions<FeatureFlags> options) : BackgroundService
{
    // Frames are BGRA.
    private const int CHANNELS = 4;
    // Mapped frames are handed to the voxel map at least every MAPPING_BATCH frames.
    private const int MAPPING_BATCH = 10;

    private static readonly BoundedChannelOptions ChannelOptions = new(1)
    {
        FullMode = BoundedChannelFullMode.DropOldest,
        SingleWriter = true,
        SingleReader = true,
    };

    private readonly PoseConsensusFilter _filter = new();
    private PoseDriftCorrector? _corrector;
    /// <summary>
    /// Set by LookupChanged on any thread and taken before the next frame, so the estimator is never
    /// re-initialized while it matches a frame.
    /// </summary>
    private VoxelLookup? _pendingLookup;
    private bool _hasMap;
    private int _frame;

    protected override async Task ExecuteAsync(CancellationToken stoppingToken)
    {
        await Task.Yield();
        voxelFeatureManager.LookupChanged += (_, lookup) => Interlocked.Exchange(ref _pendingLookup, lookup);
        try
        {
            var lookup = await voxelFeatureManager.GetLookupAsync(stoppingToken);
            Interlocked.CompareExchange(ref _pendingLookup, lookup, null);

            while (!stoppingToken.IsCancellationRequested)
            {
                try
                {
                    var configuration = appState.CameraConfigurations.FirstOrDefault(x => x.PositioningEnabled);
                    var serialNumber = (uint)(configuration?.SerialNumber ?? 0);
                    if (configuration is null || !await cameraPool.WaitForCameraReady(serialNumber, TimeSpan.FromSeconds(10), stoppingToken)
                        || cameraPool.GetPositioningCamera(serialNumber) is not { IntrinsicParameters: { } intrinsics } camera)
                    {
                        await Task.Delay(TimeSpan.FromSeconds(5), stoppingToken).ConfigureAwait(ConfigureAwaitOptions.SuppressThrowing);
                        continue;
                    }

                    var channel = Channel.CreateBounded<IContext<IFrameData>>(ChannelOptions, item => item.Dispose());
                    await using var subscription = await cameraPool.SubscribeAsync(serialNumber, channel.Writer);
                    if (subscription is null) continue;

                    await foreach (var contextItem in channel.Reader.ReadAllAsync(stoppingToken))
                    {
                        using var context = contextItem;
                        if (await ProcessFrameAsync(context.Data, intrinsics) is { } pose)
                        {
                            logger.LogInformation("Localized against the voxel map: {pose}", pose);
                            camera.SetAbsolutePose(context.Data.Position, pose);
                        }
                    }
                }
                catch (Exception ex) when (!stoppingToken.IsCancellationRequested)
                {
                    logger.LogError(ex, "Error localizing against the voxel map");
                    await Task.Delay(TimeSpan.FromSeconds(1), stoppingToken).ConfigureAwait(ConfigureAwaitOptions.SuppressThrowing);
                }
            }
        }
        catch (OperationCanceledException) when (stoppingToken.IsCancellationRequested)
        {
        }
    }

    /// <summary>
    /// Returns the map pose the consensus filter accepted for this frame, or null.
    /// </summary>
    internal async Task<Position?> ProcessFrameAsync(IFrameData data, CameraIntrinsic intrinsics)
    {
        if (Interlocked.Exchange(ref _pendingLookup, null) is { } lookup) SetLookup(lookup);
        if (!data.HasPosition || !data.HasLeftImage) return null;

        _frame++;
        var features = featureExtractor.ExtractImageFeatures(data.LeftImage, data.Resolution.width, data.Resolution.height, CHANNELS);
        AbsolutePose? pose = null;
        Position? corrected = null;
        if (_hasMap && (pose = poseEstimator.ComputeAbsolutePose(intrinsics, features)) != null)
        {
            var result = _filter.EvaluatePose(pose, data.Position.Translation, data.Position.Rotation, _frame, data.IsLocalized);
            logger.LogDebug("{result}", result);
            if (result.Success && result.Pose is { } accepted)
            {
                corrected = new Position(CoordinateSystem.RightHandedYDown, accepted.Translation, accepted.Rotation);
            }
        }

        if (_corrector is null) return corrected;

        var mapped = !options.Value.PositioningCamera.DisableMapping && data.HasDepth && (data.IsLocalized || !_hasMap);
        if (mapped)
        {
            _corrector.AddPoseNode(new PoseNode(data.Position.Translation, data.Position.Rotation, GetLandmarks(features, data), (float)(pose?.Score ?? 0)));
        }

        if (_corrector.GetPoseCount() > 0 && (corrected != null || _corrector.GetPoseCount() >= MAPPING_BATCH))
        {
            // The newest node is this frame, so the accepted pose spreads back over the nodes since
            // the last correction.
            if (mapped && corrected != null) _corrector.CorrectDrift(corrected.Translation, corrected.Rotation);
            await voxelFeatureManager.UpdateAsync(_corrector.ReconstructAllWorldFeatures(intrinsics));
            _corrector.Clear();
        }

        return corrected;
    }

    internal void SetLookup(VoxelLookup lookup)
    {
        var features = lookup.WorldFeatures;
        poseEstimator.Initialize(features);
        _hasMap = features.Count > 0;
        _corrector = new PoseDriftCorrector((float)lookup.Map.DimensionResolution, (float)lookup.Map.HeadingResolution);
        logger.LogInformation("Localizing against {count} voxel map features", features.Count);
    }

    /// <summary>
    /// Features on pixels with a valid depth, which is the distance along the camera's Z axis.
    /// </summary>
    private static List<Landmark> GetLandmarks(IReadOnlyList<ImageFeature> features, IFrameData data)
    {
        var landmarks = new List<Landmark>(features.Count);
        foreach (var f in features)
        {
            var depth = data.DepthMap[(int)f.Y * data.Resolution.width + (int)f.X];
            if (float.IsFinite(depth) && depth > 0) landmarks.Add(new Landmark(f, depth));
        }

        return landmarks;
    }
}
