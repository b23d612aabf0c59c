/*
 * Runs the positioning camera. Per-frame motion is accumulated through a visual odometry module,
 * and externally supplied corrections are applied to it. Each grabbed frame is sent through Broker
 * with position, objects placed in the tracked frame, left image, depth map, sensor data and
 * odometer data. InitializeInternalAsync creates the odometer and VO module and may restore the
 * last saved pose, and the loop dereferences both. SetAbsolutePose parks a correction that the
 * loop consumes on the next frame with OK tracking. The first correction after being unlocalized
 * also stores a LocalizationSession holding the offset between the tracked and corrected poses.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Numerics;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Fenlevan.Edge.Server.Database;
using Fenlevan.Edge.Server.Database.Models;
using Fenlevan.Edge.Server.Hardware.Models;
using Fenlevan.Edge.Server.Spatial;
using Fenlevan.Edge.Server.StateManagement.Models;
using sl;

namespace Fenlevan.Edge.Server.Hardware;

public class PositioningCameraInstance : CameraInstance
{
    /// <summary>
    /// Both are created in InitializeInternalAsync and stay null until then.
    /// </summary>
    private CameraVOTracking? _voModule;
    private CameraOdometer? _odometer;

    /// <summary>
    /// The latest correction waiting for the loop. SetAbsolutePose writes it and the loop takes it
    /// with Interlocked.Exchange, so each correction is applied at most once.
    /// </summary>
    private PoseUpdate? _pendingPoseUpdate;
    /// <summary>
    /// Set true when a correction is applied and false when tracking is lost. It also decides
    /// whether the next correction opens a new localization session.
    /// </summary>
    private bool _isLocalized;
    
    protected override int WIDTH { get; } = 960;
    protected override int HEIGHT { get; } = 600;
    
    protected override float DepthMinDistance => FeatureFlags.PositioningCamera.DepthMinimumDistance;
    protected override float DepthMaxDistance => FeatureFlags.PositioningCamera.DepthMaximumDistance;
    protected override int Fps => FeatureFlags.PositioningCamera.Fps;
    protected override RESOLUTION? ZedResolution => FeatureFlags.PositioningCamera.Resolution;
    protected override string SvoFile => FeatureFlags.PositioningCamera.SVOFile;
    public override CameraMode Mode => CameraMode.Backward;

    public PositioningCameraInstance(DeviceProperties device, IServiceProvider serviceProvider) : base(device, serviceProvider)
    {
        Logger = serviceProvider.GetRequiredService<ILogger<PositioningCameraInstance>>();
    }

    protected override Task InitializeInternalAsync(IAppState appState, ICameraConfiguration configuration)
    {
        if (!FeatureFlags.PositioningCamera.DisableObjectDetection)
        {
            var parameters = new ObjectDetectionParameters()
            {
                detectionModel = OBJECT_DETECTION_MODEL.MULTI_CLASS_BOX_FAST,
                enableObjectTracking = true,
                enableSegmentation = false
            };

            var err = Zed.EnableObjectDetection(ref parameters);
            if (err != ERROR_CODE.SUCCESS)
            {
                Logger.LogWarning("Failed to enable object detection");
            }
        }

        // The odometer continues from the distance stored in app state.
        _odometer = new CameraOdometer(appState.OdometryDistance);
        // Created before the startup pose is restored into it below.
        _voModule = new CameraVOTracking(configuration);

        try
        {
            // Errors are logged and startup continues without a restored pose.
            var (location, isLocalized) = GetStartupLocation(appState);
            if (location != null)
            {
                Logger.LogInformation("We are in same place we shut down. Setting position: {pos}", location);
                _voModule.SetAbsolutePosition(location.Translation, location.Rotation);
                _isLocalized = isLocalized;
            }
        }
        catch (Exception ex)
        {
            Logger.LogError(ex, "Failed to get startup location");
        }
        
        return Task.CompletedTask;
    }

    public void SetAbsolutePose(Position previousPose, Position newPose)
    {
        // Only the newest correction is kept, so a second call before the loop runs replaces the
        // first. It then waits until a frame with OK tracking picks it up.
        Interlocked.Exchange(ref _pendingPoseUpdate, new PoseUpdate(previousPose, newPose));
    }

    protected override async Task CollectFrameDataAsync(IAppState appState, 
        ApplicationDbContext context, CancellationToken cancellationToken)
    {
        var pose = new Pose();
        Mat? leftImageMat = null;
        Mat? pointsMat = null;
        Mat? depthMat = null;
        
        // Get IMU data
        var sensorsData = new SensorsData();
        var objects = new Objects();
        
        var widthScale = IntrinsicParameters?.WidthScale ?? 1;
        var heightScale = IntrinsicParameters?.HeightScale ?? 1;
        
        try
        {
            var obj_runtime_parameters = new ObjectDetectionRuntimeParameters();
            if (!FeatureFlags.PositioningCamera.DisableObjectDetection)
            {
                const int threshold = 60;
                obj_runtime_parameters.detectionConfidenceThreshold = threshold; // minimum required score/probability to accept object detection
                obj_runtime_parameters.objectClassFilter = new int[7];
                obj_runtime_parameters.objectClassFilter[0] = Convert.ToInt32(!FeatureFlags.PositioningCamera.DisablePersonDetection); // person
                obj_runtime_parameters.objectClassFilter[1] = Convert.ToInt32(!FeatureFlags.PositioningCamera.DisableVehicleDetection); // vehicle
                obj_runtime_parameters.objectConfidenceThreshold = new int[7];
                obj_runtime_parameters.objectConfidenceThreshold[0] = threshold;
                obj_runtime_parameters.objectConfidenceThreshold[1] = 60;
                Zed.SetObjectDetectionRuntimeParameters(obj_runtime_parameters);
            }
        
            // In the CAMERA frame, GetPosition gives the motion since the previous frame, which
            // UpdateDeltaVO accumulates. Object positions are camera-relative and are moved into
            // the tracked frame below.
            var runtimeParams = new RuntimeParameters(REFERENCE_FRAME.CAMERA, enableDepth: true, 
                confidenceThreshold: FeatureFlags.PositioningCamera.DepthConfidence, textureConfidenceThreshold: 100, 
                enableFillMode: true, measure3DReferenceFrame: false);
            
            Logger.LogInformation("{thread} - Main Instance Loop thread", Thread.CurrentThread.ManagedThreadId);

            while (!cancellationToken.IsCancellationRequested)
            {
                var timer = Stopwatch.GetTimestamp();
                // A failed grab is logged and retried; the end of an SVO recording returns through
                // the finally block.
                var err = Zed.Grab(ref runtimeParams);
                if (err != ERROR_CODE.SUCCESS)
                {
                    Logger.LogDebug("Grab failed: {err}", err);
                    if (err == ERROR_CODE.END_OF_SVO_FILE_REACHED) return;
                    continue;
                }

                var svoPosition = 0;
                if (Zed.GetInputType() == INPUT_TYPE.SVO)
                {
                    svoPosition = Zed.GetSVOPosition();
                }
                
                var frameData = Broker.Get();
                // The frame starts with the flag as it stood before this frame; it is set true
                // below if a correction is applied.
                frameData.Reset(CameraSessionId, Resolution, DateTime.UtcNow, _isLocalized, svoPosition);

                var positionalTrackingState = Zed.GetPosition(ref pose, REFERENCE_FRAME.CAMERA);
                if (positionalTrackingState == POSITIONAL_TRACKING_STATE.OK)
                {
                    // Only negative Z motion is multiplied by FeatureFlags.PoseCorrection, and
                    // positive Z passes unchanged. Both the VO module and the odometer see the
                    // scaled value.
                    if (pose.translation.Z < 0)
                    {
                        pose.translation.Z *= FeatureFlags.PoseCorrection;
                    }
                    
                    // Translation and Rotation then hold the running pose, including any earlier
                    // corrections.
                    _voModule!.UpdateDeltaVO(pose);

                    var translation = _voModule.Translation;
                    var rotation = _voModule.Rotation;
                    
                    // The odometer gets the per-frame pose, not the accumulated one.
                    _odometer!.ProcessFrame(pose.translation, pose.rotation, pose.timestamp);

                    // Taking and clearing in one step means a concurrent correction is applied
                    // either now or on a later frame, never twice.
                    var poseUpdate = Interlocked.Exchange(ref _pendingPoseUpdate, null);
                    if (poseUpdate != null)
                    {
                        var slamPosition = new Position(CoordinateSystem.RightHandedYDown, translation, rotation);
                        // PreviousPose is a tracked pose and NewPose is its known true value. The
                        // motion tracked since PreviousPose is carried onto NewPose.
                        var correctedPosition = GetCurrentLocalizedPosition(poseUpdate.PreviousPose!, slamPosition, poseUpdate.NewPose!);
                        
                        Logger.LogInformation("Got Pending Pose update: {pose}", correctedPosition);
                        // Non-null only on the first correction after being unlocalized; that
                        // value triggers the session below.
                        var unlocalizedPosition = _isLocalized ? null : slamPosition; // if we are localizing for the first time, we still want the unlocalized position so we can return it in the frame data
                        // The VO module is reset to the corrected pose so later deltas build on
                        // it. The frame gets the corrected pose and, on a first localization, the
                        // pre-correction one as well.
                        _voModule.SetAbsolutePosition(correctedPosition.Translation, correctedPosition.Rotation);
                        var absolutePosition = new Position(CoordinateSystem.RightHandedYDown, _voModule.Translation, _voModule.Rotation);
                        frameData.PopulatePositioning(absolutePosition, unlocalizedPosition);
                        frameData.IsLocalized = _isLocalized = true;

                        if (unlocalizedPosition != null) // we localized for the first time in this pass, create a localization session
                        {
                            await CreateLocalizationSessionAsync(context, absolutePosition, unlocalizedPosition);
                        }
                        
                        // Periodic odometer counters restart at each applied correction.
                        _odometer.ResetPeriodicOdometers();
                    }
                    else
                    {
                        // Without a pending correction, the accumulated VO pose is sent as is.
                        var unlocalizedPosition = new Position(CoordinateSystem.RightHandedYDown, translation, rotation);
                        frameData.PopulatePositioning(unlocalizedPosition);
                    }
                }
                else if (_isLocalized)
                {
                    // Losing tracking drops localization, so the next correction again opens a
                    // session. This frame carries no position.
                    Logger.LogWarning("Lost tracking: {state}, transitioned to unlocalized", positionalTrackingState);
                    _isLocalized = false; // if we lose tracking, transition to unlocalized
                }
                else
                {
                    // Already unlocalized, so the bad state is only logged, once per frame.
                    Logger.LogWarning("Incorrect tracking state: {state}", positionalTrackingState);
                }

                if (!FeatureFlags.PositioningCamera.DisableObjectDetection)
                {
                    err = Zed.RetrieveObjects(ref objects, ref obj_runtime_parameters);
                    if (err == ERROR_CODE.SUCCESS)
                    {
                        if (objects.numObject > 0)
                        {
                            for (int i = 0; i < objects.numObject; i++)
                            {
                                var objectData = objects.objectData[i];
                                // Distance is the object's camera-frame Z. World position is the
                                // object's position rotated by the VO rotation plus the VO
                                // translation. Example: VO at (10,0,0) with no rotation and an
                                // object at (0,0,4) gives (10,0,4).
                                var obj = new DetectedObject()
                                {
                                    Distance = objectData.position.Z,
                                    Confidence = objectData.confidence,
                                    WorldPosition = _voModule!.Translation + Vector3.Transform(objectData.position, _voModule.Rotation),
                                    Type = objectData.label,
                                    BoundingBox = objectData.boundingBox2D.Select(b => new Vector2(b.X * widthScale, b.Y * heightScale)).ToArray(),
                                };
                                    
                                frameData.AddDetectedObject(obj);
                            }
                        }
                    }
                }

                // Retrieval failures are logged and the frame is still written.
                err = frameData.PopulateLeftImage(Zed, ref leftImageMat);
                if (err != ERROR_CODE.SUCCESS)
                {
                    Logger.LogWarning("Error retrieving left image: {err}", err);
                }

                err = frameData.PopulateDepthMap(Zed, ref depthMat);
                if (err != ERROR_CODE.SUCCESS)
                {
                    Logger.LogWarning("Error retrieving depth map: {err}", err);
                }

                err = frameData.PopulateSensorData(Zed, ref sensorsData);
                
                // Odometer data is added whether or not tracking was OK on this frame.
                frameData.PopulateOdometerData(_odometer!.Data);
                
                await Broker.WriteAsync(frameData, cancellationToken);
            }
        }
        catch (Exception ex)
        {
            Logger.LogError(ex, "Error occurred collecting frame data");
            return;
        }
        finally
        {
            // Buffers are freed only when a CPU pointer exists; Zed.Close runs on every exit path.
            if (leftImageMat != null && leftImageMat.GetPtr(MEM.CPU) != IntPtr.Zero)
            {
                leftImageMat.Free(MEM.BOTH);
            }
            if (pointsMat != null && pointsMat.GetPtr(MEM.CPU) != IntPtr.Zero)
            {
                pointsMat.Free(MEM.BOTH);
            }
            if (depthMat != null && depthMat.GetPtr(MEM.CPU) != IntPtr.Zero)
            {
                depthMat.Free(MEM.BOTH);
            }
            Zed.Close();
        }
    }

    /// <summary>
    /// Example: previous tracked (1,0,0) and current (3,0,0), both unrotated, with localized
    /// (10,0,5) rotated 90° about Y. The delta (2,0,0) stays (2,0,0) locally. The localized
    /// rotation turns it into (0,0,-2), giving (10,0,3) with the localized rotation unchanged.
    /// </summary>
    private static Position GetCurrentLocalizedPosition(Position previousPosition, Position currentPosition, Position previousLocalizedPosition)
    {
        // 1. Calculate the inverse rotation of the previous unlocalized pose.
        // This is needed to transform world-space deltas into the local frame of the old pose.
        var inverseOldRotation = Quaternion.Inverse(previousPosition.Rotation);

        // 2. Calculate the delta rotation.
        // This is the rotation that happened between the two unlocalized poses.
        var relativeTransform = inverseOldRotation * currentPosition.Rotation;

        // 3. Calculate the translation delta in world space.
        var worldDelta = currentPosition.Translation - previousPosition.Translation;

        // 4. Transform the world-space delta into the local frame of the old pose.
        // This is what makes the result independent of the absolute orientation.
        var localTranslationDelta = Vector3.Transform(worldDelta, inverseOldRotation);

        // 5. Apply the relative rotation to the known localized rotation.
        var correctedRotation = relativeTransform * previousLocalizedPosition.Rotation;

        // 6. Apply the relative translation to the known localized translation.
        // The delta, local to the old pose, is rotated by the old localized rotation
        // into the localized frame.
        var correctedTranslation = previousLocalizedPosition.Translation + Vector3.Transform(localTranslationDelta, previousLocalizedPosition.Rotation);
        
        return new Position(CoordinateSystem.RightHandedYDown, correctedTranslation, correctedRotation);
    }
    
    private (Position? position, bool isLocalized) GetStartupLocation(IAppState appState)
    {
        // Nothing is restored unless app state was localized and both translation and rotation are
        // present.
        if (!appState.IsLocalized || appState.LastTranslation == null || appState.LastRotation == null)
        {
            return (null, false);
        }
        
        // The returned flag is false here too, so a restored pose never counts as localized and
        // the next correction still opens a session.
        return (new Position(CoordinateSystem.RightHandedYDown, 
            (Vector3)appState.LastTranslation, (Quaternion)appState.LastRotation), false);
    }

    /// <summary>
    /// Stores the rigid offset from the tracked pose to the localized one. rotationDiff turns the
    /// tracked rotation into the localized rotation, and translationDiff is what remains after the
    /// tracked translation is rotated. Example: tracked (1,0,0) and localized (5,0,0), both
    /// unrotated, give an identity rotation and (4,0,0).
    /// </summary>
    private async Task CreateLocalizationSessionAsync(ApplicationDbContext context, Position position, Position unlocalizedPosition)
    {
        try
        {
            var rotationDiff = position.Rotation * Quaternion.Inverse(unlocalizedPosition.Rotation);
            var rotatedUnlocalizedTranslation = Vector3.Transform(unlocalizedPosition.Translation, rotationDiff);
            var translationDiff = position.Translation - rotatedUnlocalizedTranslation;
            
            // EndTime stays null, leaving the session open.
            var session = new LocalizationSession()
            {
                StartTime = DateTime.UtcNow,
                CameraSessionId = CameraSessionId,
                EndTime = null,
                PositionDifference = translationDiff,
                RotationDifference = rotationDiff
            };
            
            context.LocalizationSessions.Add(session);
            // The save starts on the thread pool and is not awaited, so the loop continues at once
            // and save errors never reach the catch below.
            var _ = Task.Run(async () => await context.SaveChangesAsync());
        }
        catch (Exception ex)
        {
            Logger.LogError(ex, "Error occured creating Localization Session");
        }
    }
    
    /// <summary>
    /// Carries a tracked pose and the true pose it corresponds to, from SetAbsolutePose to the
    /// loop.
    /// </summary>
    private sealed class PoseUpdate
    {
        public Position? PreviousPose { get; set; }
        public Position? NewPose { get; set; }
        
        public PoseUpdate(Position previousPose, Position newPose)
        {
            PreviousPose = previousPose;
            NewPose = newPose;
        }
    }
}
