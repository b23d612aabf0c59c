/*
 * Runs the load-detection camera's frame loop. Each successful grab becomes a frame taken from
 * Broker. The frame is filled with a world-frame pose when tracking is OK, the left image, world
 * points and, unless a flag disables detection, the detected objects, and is then passed back
 * through Broker.WriteAsync. InitializeInternalAsync enables the detection model the loop reads
 * objects from. Depth range, frame rate, resolution and recording file come from the
 * LoadDetectionCamera flags, while the object detection switches are read from the
 * PositioningCamera flags. The loop keeps its native image buffers across frames, then frees them
 * and closes the camera when it ends.
 */
using System;
using System.Linq;
using System.Numerics;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Fenlevan.Edge.Server.Database;
using Fenlevan.Edge.Server.Hardware.Models;
using Fenlevan.Edge.Server.Spatial;
using Fenlevan.Edge.Server.StateManagement.Models;
using sl;

namespace Fenlevan.Edge.Server.Hardware;

public class OnForksLoadDetectionCameraInstance : CameraInstance
{
    protected override int WIDTH { get; } = 960;
    protected override int HEIGHT { get; } = 600;
    /// <summary>
    /// Expression-bodied, so these flags are read again on every access rather than cached.
    /// </summary>
    protected override float DepthMinDistance => FeatureFlags.LoadDetectionCamera.DepthMinimumDistance;
    protected override float DepthMaxDistance => FeatureFlags.LoadDetectionCamera.DepthMaximumDistance;
    protected override int Fps => FeatureFlags.LoadDetectionCamera.Fps;
    protected override RESOLUTION? ZedResolution => FeatureFlags.LoadDetectionCamera.Resolution;
    protected override string SvoFile => FeatureFlags.LoadDetectionCamera.SVOFile;
    public override CameraMode Mode => CameraMode.Forward;

    public OnForksLoadDetectionCameraInstance(DeviceProperties device, IServiceProvider serviceProvider) : base(device, serviceProvider)
    {
        Logger = serviceProvider.GetRequiredService<ILogger<OnForksLoadDetectionCameraInstance>>();
    }

    protected override async Task CollectFrameDataAsync(IAppState appState, 
        ApplicationDbContext context, CancellationToken cancellationToken)
    {
        Mat? leftImageMat = null;
        Mat? pointsMat = null;
        var pose = new Pose();
        var objects = new Objects();

        // Every bounding box corner is multiplied by these factors. Without intrinsics they stay
        // 1, so boxes pass through unchanged. Example: a WidthScale of 2 turns an x of 100 into
        // 200.
        var widthScale = IntrinsicParameters?.WidthScale ?? 1;
        var heightScale = IntrinsicParameters?.HeightScale ?? 1;
        var forkRoi = appState.CameraConfigurations.FirstOrDefault(x => !x.PositioningEnabled)?.ForkRoi;

        try
        {
            // This object is passed to every RetrieveObjects call below, so the filters set here
            // hold for the whole loop.
            var obj_runtime_parameters = new ObjectDetectionRuntimeParameters();
            if (!FeatureFlags.PositioningCamera.DisableObjectDetection)
            {
                const int threshold = 60;
                obj_runtime_parameters.detectionConfidenceThreshold = threshold;
                // Only the first two class slots are set: 1 when that class is enabled and 0 when
                // disabled, via Convert.ToInt32 of the bool. The other five stay 0.
                obj_runtime_parameters.objectClassFilter = new int[7];
                obj_runtime_parameters.objectClassFilter[0] = Convert.ToInt32(!FeatureFlags.PositioningCamera.DisablePersonDetection); // person
                obj_runtime_parameters.objectClassFilter[1] = Convert.ToInt32(!FeatureFlags.PositioningCamera.DisableVehicleDetection); // vehicle
                obj_runtime_parameters.objectConfidenceThreshold = new int[7];
                obj_runtime_parameters.objectConfidenceThreshold[0] = threshold;
                obj_runtime_parameters.objectConfidenceThreshold[1] = 60;
                Zed.SetObjectDetectionRuntimeParameters(obj_runtime_parameters);
            }

            // Built once and reused by reference on each Grab. Depth confidence comes from the
            // flag, texture confidence is 100 and fill mode is on.
            var runtimeParams = new RuntimeParameters(REFERENCE_FRAME.WORLD, enableDepth: true, 
                confidenceThreshold: FeatureFlags.LoadDetectionCamera.DepthConfidence, textureConfidenceThreshold: 100, 
                enableFillMode: true, measure3DReferenceFrame: false);

            while (!cancellationToken.IsCancellationRequested)
            {
                // A failed grab is logged at debug level and retried at once. Reaching the end of
                // an SVO recording returns, which still runs the finally block.
                var err = Zed.Grab(ref runtimeParams);
                if (err != ERROR_CODE.SUCCESS)
                {
                    Logger.LogDebug("Grab failed: {err}", err);
                    if (err == ERROR_CODE.END_OF_SVO_FILE_REACHED) return;
                    continue;
                }

                // Stays 0 for live input; only SVO playback reports a frame index.
                var svoPosition = 0;
                if (Zed.GetInputType() == INPUT_TYPE.SVO)
                {
                    svoPosition = Zed.GetSVOPosition();
                }
                
                var frameData = Broker.Get();
                // IsLocalized is always false for frames from this camera.
                frameData.Reset(CameraSessionId, Resolution, DateTime.UtcNow, isLocalized: false, svoPosition);

                var positionalTrackingState = Zed.GetPosition(ref pose, REFERENCE_FRAME.WORLD);
                // Position is set only when tracking is OK; otherwise the frame still goes out
                // with image, points and objects.
                if (positionalTrackingState == POSITIONAL_TRACKING_STATE.OK)
                {
                    frameData.PopulatePositioning(new Position(CoordinateSystem.RightHandedYDown, pose.translation, pose.rotation));
                }

                // Mats are passed by ref so the populate calls can allocate them once and reuse
                // them on later frames. Failures are only logged, and the frame is still written.
                err = frameData.PopulateLeftImage(Zed, ref leftImageMat);
                
                if (err != ERROR_CODE.SUCCESS)
                {
                    Logger.LogWarning("Error retrieving left image: {err}", err);
                }

                err = frameData.PopulateWorldPoint(Zed, ref pointsMat, Skew, shouldRotate: false);

                if (err != ERROR_CODE.SUCCESS)
                {
                    Logger.LogWarning("Error retrieving world points: {err}", err);
                }

                if (!FeatureFlags.PositioningCamera.DisableObjectDetection)
                {
                    err = Zed.RetrieveObjects(ref objects, ref obj_runtime_parameters);
                    // A failed retrieval or an empty result leaves the frame with no detections.
                    if (err == ERROR_CODE.SUCCESS && objects.numObject > 0)
                    {
                        for (int i = 0; i < objects.numObject; i++)
                        {
                            var objectData = objects.objectData[i];
                            // Distance is the Z gap between the object and the pose last written
                            // by GetPosition. Example: object Z 5.0 and pose Z 1.5 give 3.5.
                            var obj = new DetectedObject()
                            {
                                Distance = objectData.position.Z - pose.translation.Z,
                                Confidence = objectData.confidence,
                                WorldPosition = objectData.position,
                                Type = objectData.label,
                                BoundingBox = objectData.boundingBox2D.Select(b => new Vector2(b.X * widthScale, b.Y * heightScale)).ToArray(),
                            };

                            frameData.AddDetectedObject(obj);
                        }
                    }
                }
                
                // Awaited with the token, so the loop waits here until the broker accepts the
                // frame.
                await Broker.WriteAsync(frameData, cancellationToken);
            }
        }
        catch (Exception ex)
        {
            // Any exception ends collection; it is logged and not rethrown.
            Logger.LogError(ex, "Error occurred collecting frame data");
            return;
        }
        finally
        {
            // Buffers are freed only when a CPU pointer exists. Zed.Close runs on every exit: end
            // of file, cancellation or exception.
            if (leftImageMat != null && leftImageMat.GetPtr(MEM.CPU) != IntPtr.Zero)
            {
                leftImageMat.Free(MEM.BOTH);
            }
            if (pointsMat != null && pointsMat.GetPtr(MEM.CPU) != IntPtr.Zero)
            {
                pointsMat.Free(MEM.BOTH);
            }
            Zed.Close();
        }
    }

    /// <summary>
    /// A failure to enable object detection is only logged, and initialization still completes
    /// synchronously.
    /// </summary>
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

        return Task.CompletedTask;
    }
}
