/*
 * Streams frames from a ZED stereo camera used for load detection. The capture size is fixed at
 * 960x600, and the depth range, frame rate, resolution and optional recording file come from
 * feature flags. The collection loop grabs a frame and fills a frame object taken from the broker
 * with the left image and world points. It then writes that object back to the broker. The loop
 * runs until cancellation or the end of a recording, then frees the native buffers and closes the
 * camera.
 */
using Microsoft.Extensions.DependencyInjection;
using Fenlevan.Edge.Server.Database;
using Fenlevan.Edge.Server.StateManagement.Models;
using sl;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace Fenlevan.Edge.Server.Hardware;

public class LoadDetectionCameraInstance : CameraInstance
{
    protected override int WIDTH => 960;
    protected override int HEIGHT => 600;
   
    protected override float DepthMinDistance => 
        FeatureFlags.LoadDetectionCamera.DepthMinimumDistance;
    
    protected override float DepthMaxDistance => 
        FeatureFlags.LoadDetectionCamera.DepthMaximumDistance;
    
    protected override int Fps => 
        FeatureFlags.LoadDetectionCamera.Fps;
    
    protected override RESOLUTION? ZedResolution => 
        FeatureFlags.LoadDetectionCamera.Resolution;
    
    protected override string? SvoFile =>
        FeatureFlags.LoadDetectionCamera.SVOFile;
    public override CameraMode Mode => CameraMode.Forward;
    
    public LoadDetectionCameraInstance(DeviceProperties device, IServiceProvider serviceProvider) 
        : base(device, serviceProvider)
    {
        // Replaces the base logger with one typed to this class; GetRequiredService throws if no
        // such logger is registered.
        Logger = serviceProvider.GetRequiredService<ILogger<LoadDetectionCameraInstance>>();
    }

    protected override async Task CollectFrameDataAsync(
        IAppState appState,
        ApplicationDbContext context, 
        CancellationToken cancellationToken)
    {
        sl.Mat leftImageMat = null;
        sl.Mat pointsMat = null;
        
        var widthScale = IntrinsicParameters?.WidthScale ?? 1f;
        var heightScale = IntrinsicParameters?.HeightScale ?? 1f;

        var forkRoi = appState
            .CameraConfigurations
            .FirstOrDefault(x => !x.PositioningEnabled)
            ?.ForkRoi;

        try
        {
            // Built once and passed by ref to every Grab, with measurements in the camera
            // reference frame and the depth confidence threshold taken from feature flags.
            RuntimeParameters runtimeParams = new RuntimeParameters(
                sl.REFERENCE_FRAME.CAMERA, 
                true, 
                FeatureFlags.LoadDetectionCamera.DepthConfidence,
                100, 
                true,
                false);

            // A cancellation that surfaces inside WriteAsync arrives as an exception, so it
            // reaches the catch below and is logged there.
            while (!cancellationToken.IsCancellationRequested)
            {
                var err = Zed.Grab(ref runtimeParams);
                
                // Handle SVO file reading issues
                if (err != ERROR_CODE.SUCCESS)
                {
                    Logger.LogDebug("Grab failed: {err}", err);
                    // The end of a recording stops collection, and the finally block still frees
                    // buffers and closes the camera. Any other grab error is retried at once.
                    if (err == ERROR_CODE.END_OF_SVO_FILE_REACHED)
                    {
                        return;
                    }
                    continue;
                }
                
                // Get SVO Frame Information
                int currentReadIndex = 0;
                // Live input keeps frame 0, while a recording stamps each frame with its read
                // position.
                if (Zed.GetInputType() == INPUT_TYPE.SVO)
                {
                    currentReadIndex = Zed.GetSVOPosition();
                }
                
                var data = Broker!.Get();
                
                // Reset frame data
                data.Reset(
                    CameraSessionId, 
                    Resolution, 
                    DateTime.UtcNow, 
                    isLocalized: false,
                    frame: currentReadIndex);
                
                // Populate frame with ZED data
                err = data.PopulateLeftImage(Zed, ref leftImageMat);
                if (err != ERROR_CODE.SUCCESS)
                {
                    Logger.LogWarning("Error retrieving left image: {err}", err);
                }

                err = data.PopulateWorldPoint(Zed, ref pointsMat, Skew, shouldRotate: true);
                if (err != ERROR_CODE.SUCCESS)
                {
                    Logger.LogWarning("Error retrieving world points: {err}", err);
                }

                await Broker.WriteAsync(data, cancellationToken);
            }
        }
        catch (Exception ex)
        {
            Logger.LogError(ex, "Error occurred collecting frame data");
        }
        finally
        {
            // Frees only buffers that were actually allocated, releasing both host and device
            // memory.
            if (leftImageMat != null && leftImageMat.GetPtr() != IntPtr.Zero)
            {
                leftImageMat.Free(sl.MEM.BOTH);
            }

            if (pointsMat != null && pointsMat.GetPtr() != IntPtr.Zero)
            {
                pointsMat.Free(sl.MEM.BOTH);
            }

            // Runs on every exit path, so the camera is closed even after an exception.
            Zed.Close();
        }
    }

    protected override async Task InitializeInternalAsync(
        IAppState appState,
        ICameraConfiguration configuration)
    {
        // This camera needs no setup beyond what the base class does.
        return;
    }
}
