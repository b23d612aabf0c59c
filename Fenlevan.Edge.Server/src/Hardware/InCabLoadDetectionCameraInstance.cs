/*
 * Runs the forward-mode load-detection camera. Initialization turns on multi-class object
 * detection unless the PositioningCamera flag disables it, and that same flag decides whether the
 * loop sets runtime parameters and fetches objects. Each grabbed frame gets its left image and
 * depth map. When detection is on, the tracked objects are added to the frame, with their 2D boxes
 * rescaled by the intrinsic width and height scales. The frame is then written to the broker. The
 * native image and depth buffers are freed, and the camera closed, however the loop ends.
 */
using System.Numerics;
using Fenlevan.Edge.Algorithm.Models;
using sl;
using Fenlevan.Edge.Server.Hardware.Models;
using Fenlevan.Edge.Server.StateManagement.Models;
using ILogger = Microsoft.Extensions.Logging.ILogger;

namespace Fenlevan.Edge.Server.Hardware;

public class InCabLoadDetectionCameraInstance : CameraInstance
{
    protected override int WIDTH => 960;
    protected override int HEIGHT => 600;
    protected override float DepthMinDistance => FeatureFlags.LoadDetectionCamera.DepthMinimumDistance;
    protected override float DepthMaxDistance => FeatureFlags.LoadDetectionCamera.DepthMaximumDistance;
    protected override int Fps => FeatureFlags.LoadDetectionCamera.Fps;
    protected override RESOLUTION? ZedResolution => FeatureFlags.LoadDetectionCamera.Resolution;
    protected override string SvoFile => FeatureFlags.LoadDetectionCamera.SVOFile;

    public InCabLoadDetectionCameraInstance(DeviceProperties device, IServiceProvider serviceProvider) : base(device, serviceProvider)
    {
        Logger = serviceProvider.GetRequiredService<Microsoft.Extensions.Logging.ILogger<InCabLoadDetectionCameraInstance>>();
    }

    public override CameraMode Mode => CameraMode.Forward;

    protected override async Task CollectFrameDataAsync(IAppState appState, Database.ApplicationDbContext context, CancellationToken cancellationToken)
    {
        sl.Mat leftImageMat = null;
        sl.Mat depthMat = null;
        sl.Objects objects = new();
        
        // Both scales fall back to 1, leaving box coordinates unchanged, when there are no
        // intrinsic parameters.
        float widthScale = IntrinsicParameters != null ?  IntrinsicParameters.WidthScale : 1f;
        float heightScale = IntrinsicParameters != null ?  IntrinsicParameters.HeightScale : 1f;
        
        // Takes the first configuration with positioning disabled. If none exists, configuration
        // and forkRoi are both null.
        var configuration = appState.CameraConfigurations
            .FirstOrDefault(x => x.PositioningEnabled == false);
        var forkRoi = configuration?.ForkRoi;
        
        try
        {
            sl.ObjectDetectionRuntimeParameters obj_runtime_parameters = new ();
            // These runtime parameters are created even when detection is off. In that case they
            // are neither filled nor passed to the camera.
            if (!FeatureFlags.PositioningCamera.DisableObjectDetection)
            {
                var threshold = 60;
                obj_runtime_parameters.detectionConfidenceThreshold = threshold;
                // Both arrays are sized 7 and indexed by the object class enum. Convert.ToInt32
                // turns each enabled flag into 1 or 0, and every class not set here stays 0.
                obj_runtime_parameters.objectClassFilter = new int[7];
                obj_runtime_parameters.objectClassFilter[(int)OBJECT_CLASS.PERSON] =
                    Convert.ToInt32(!FeatureFlags.PositioningCamera.DisablePersonDetection);
                obj_runtime_parameters.objectClassFilter[(int)OBJECT_CLASS.VEHICLE] =
                    Convert.ToInt32(!FeatureFlags.PositioningCamera.DisableVehicleDetection);
                obj_runtime_parameters.objectConfidenceThreshold = new int[7];
                obj_runtime_parameters.objectConfidenceThreshold[(int)OBJECT_CLASS.PERSON] = threshold;
                // Both person and vehicle use a confidence threshold of 60, matching the overall
                // detection threshold.
                obj_runtime_parameters.objectConfidenceThreshold[(int)OBJECT_CLASS.VEHICLE] = 60;

                Zed.SetObjectDetectionRuntimeParameters(obj_runtime_parameters);
            }
            
            // These runtime parameters match the default camera's, but use the load-detection
            // depth confidence.
            sl.RuntimeParameters runtimeParams = new sl.RuntimeParameters(sl.REFERENCE_FRAME.CAMERA, true,
                FeatureFlags.LoadDetectionCamera.DepthConfidence, 100, true, false);
            
            while (!cancellationToken.IsCancellationRequested)
            {
                var grabError = Zed.Grab(ref runtimeParams);
                if (grabError != sl.ERROR_CODE.SUCCESS)
                {
                    Logger.LogDebug("Grab failed: {err}", grabError);
                    if (grabError == sl.ERROR_CODE.END_OF_SVO_FILE_REACHED)
                    {
                        return;
                    }

                    continue;
                }

                int currentFrameId = 0;
                if (Zed.GetInputType() == sl.INPUT_TYPE.SVO)
                {
                    currentFrameId = Zed.GetSVOPosition();
                }
            
                FrameData nextFrame = Broker.Get();
                nextFrame.Reset(CameraSessionId, Resolution, DateTime.UtcNow, false, currentFrameId);
            
                sl.ERROR_CODE viewError = nextFrame.PopulateLeftImage(Zed, ref leftImageMat);
                if (viewError != sl.ERROR_CODE.SUCCESS)
                {
                    Logger.LogWarning("Error retrieving left image: {err}", viewError);
                }
            
                // This camera fills a depth map rather than world points.
                sl.ERROR_CODE depthError = nextFrame.PopulateDepthMap(Zed, ref depthMat);
                if (depthError != sl.ERROR_CODE.SUCCESS)
                {
                    // A depth failure is only logged. The frame still goes on to detection and is
                    // published.
                    Logger.LogWarning("Error retrieving dpeth mat: {err}", depthError);
                }
            
                if (!FeatureFlags.PositioningCamera.DisableObjectDetection)
                {
                    // The same Objects instance is reused across frames and refilled by reference
                    // each time.
                    var objectDetectionError = Zed.RetrieveObjects(ref objects, ref obj_runtime_parameters);
                    // A failed retrieval or an empty result leaves the frame with no detected
                    // objects.
                    if (objectDetectionError == sl.ERROR_CODE.SUCCESS && objects.numObject > 0)
                    {
                        for (int i = 0; i < objects.numObject; i++)
                        {
                            ObjectData obj = objects.objectData[i];
                            var detectedObject = new DetectedObject()
                            {
                                Distance = obj.position.Z,
                                Confidence = obj.confidence,
                                WorldPosition = obj.position,
                                Type = obj.label,
                                BoundingBox = obj.boundingBox2D.Select(b => new Vector2(b.X*widthScale, b.Y*heightScale)).ToArray()
                            };
                        
                            nextFrame.AddDetectedObject(detectedObject);
                        }
                    }
                }
            
                // Every successfully grabbed frame is published, whatever image, depth or
                // detection errors occurred.
                await Broker.WriteAsync(nextFrame, cancellationToken);
            }
        }
        catch (Exception e)
        {
            // Any exception ends capture after logging.
            Logger.LogError(e, "Error occured collecting frame data");
        }
        finally
        {
            // Each native matrix is freed only when it holds a CPU pointer.
            if (leftImageMat != null)
            {
                var nativePtr = leftImageMat.GetPtr(sl.MEM.CPU);
                if (nativePtr != nint.Zero)
                {
                    leftImageMat.Free(sl.MEM.BOTH);
                }
            }
            
            if (depthMat != null)
            {
                var nativePtr = depthMat.GetPtr(sl.MEM.CPU);
                if (nativePtr != nint.Zero)
                {
                    depthMat.Free(sl.MEM.BOTH);
                }
            }

            // The camera is closed on every exit path.
            Zed.Close();
        }
    }

    protected override Task InitializeInternalAsync(IAppState appState, ICameraConfiguration configuration)
    {
        // Detection is enabled here, before the loop retrieves objects.
        if (!FeatureFlags.PositioningCamera.DisableObjectDetection)
        {
            sl.ObjectDetectionParameters od_params = new ();

            // Uses the fast multi-class box model with tracking on and segmentation off.
            od_params.detectionModel = sl.OBJECT_DETECTION_MODEL.MULTI_CLASS_BOX_FAST;
            od_params.enableObjectTracking = true;
            od_params.enableSegmentation = false;

            var detectionEnableError = Zed.EnableObjectDetection(ref od_params);
            if (detectionEnableError != sl.ERROR_CODE.SUCCESS)
            {
                // Failure is only logged. The loop still asks for objects, and because those calls
                // fail, no objects are attached.
                Logger.LogWarning("Failed to enable object detection");
            }
        }
        
        return Task.CompletedTask;
    }
}
