/*
 * Runs the default camera's capture loop. Each grabbed frame gets its left image and leveled world
 * points and is written to the broker. Successful floor-plane detections are collected until 50
 * exist, and their median becomes the ground height. Only after that is each frame's point cloud
 * copied into a buffer owned by this instance. GetForkHeight reads that buffer, so it returns null
 * until ground calibration is done and a frame with points has arrived.
 */
using Fenlevan.Edge.Server.Database.ValueObjects;
using Fenlevan.Edge.Server.Extensions;
using Fenlevan.Edge.Server.Hardware.Models;
using Fenlevan.Edge.Server.StateManagement.Models;
using sl;
using ILogger = Microsoft.Extensions.Logging.ILogger;
using Vector3 = System.Numerics.Vector3;
using Vector2 = Fenlevan.Edge.Server.Database.ValueObjects.Vector2;
using Quaternion = System.Numerics.Quaternion;

namespace Fenlevan.Edge.Server.Hardware;

public class DefaultCameraInstance : CameraInstance
{
    protected override int WIDTH => 960;
    protected override int HEIGHT => 600;
    protected override float DepthMinDistance => FeatureFlags.DefaultCamera.DepthMinimumDistance;
    protected override float DepthMaxDistance => FeatureFlags.DefaultCamera.DepthMaximumDistance;
    protected override int Fps => FeatureFlags.DefaultCamera.Fps;
    protected override RESOLUTION? ZedResolution => FeatureFlags.DefaultCamera.Resolution;
    protected override string SvoFile => FeatureFlags.DefaultCamera.SVOFile;
    /// <summary>
    /// Stays 0 until 50 floor samples have been gathered.
    /// </summary>
    private float _groundHeight = 0;
    /// <summary>
    /// Four floats per pixel, row-major. It is allocated once, at the length of the first point
    /// array seen after calibration.
    /// </summary>
    private float[] _leveledPoints;
    
    public DefaultCameraInstance(DeviceProperties device,
        IServiceProvider serviceProvider) : base(device, serviceProvider)
    {
        Logger = serviceProvider.GetRequiredService<Microsoft.Extensions.Logging.ILogger<DefaultCameraInstance>>();
    }

    public override CameraMode Mode => CameraMode.None;

    protected override async Task CollectFrameDataAsync(IAppState appState, Database.ApplicationDbContext context, CancellationToken cancellationToken)
    { 
        sl.Mat leftImageMat = null;
        sl.Mat pointsMat = null;
        PlaneData planeData = new ();
        
        float widthScale = IntrinsicParameters != null ? IntrinsicParameters.WidthScale : 1f;
        float heightScale = IntrinsicParameters != null ? IntrinsicParameters.HeightScale : 1f;
        
        try
        {
            bool foundStableGround = false;
            List<float> groundSamples = new List<float>();
            
            // Depth is taken in the camera reference frame, using the default camera's configured
            // confidence threshold.
            sl.RuntimeParameters runtimeParams = new sl.RuntimeParameters(sl.REFERENCE_FRAME.CAMERA, true,
                FeatureFlags.DefaultCamera.DepthConfidence, 100, true, false);
            
            while (!cancellationToken.IsCancellationRequested)
            {
                var grabError = Zed.Grab(ref runtimeParams);
                if (grabError != sl.ERROR_CODE.SUCCESS)
                {
                    Logger.LogDebug("Grab failed: {err}", grabError);
                    // Reaching the end of a recording ends the loop, and the finally block still
                    // runs. Any other grab error just tries again on the next iteration.
                    if (grabError == sl.ERROR_CODE.END_OF_SVO_FILE_REACHED)
                    {
                        return;
                    }

                    continue;
                }

                int currentFrameId = 0;
                // The frame id is the playback position only for SVO input. Live input always uses
                // 0.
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
            
                // Image and point failures are only logged. The frame is still processed and
                // written.
                sl.ERROR_CODE depthError = nextFrame.PopulateWorldPoint(Zed, ref pointsMat, Skew, true);
                if (depthError != sl.ERROR_CODE.SUCCESS)
                {
                    Logger.LogWarning("Error retrieving leveled points: {err}", depthError);
                }

                if (!foundStableGround)
                {
                    // The floor search uses identity orientation and zero position. The returned
                    // height is negated before it is stored.
                    var planeError = Zed.FindFloorPlane(ref planeData, out float gh, Quaternion.Identity, Vector3.Zero);
                    if (planeError == sl.ERROR_CODE.SUCCESS)
                    {
                        groundSamples.Add(gh * -1);
                    }

                    // Failed detections add no sample, so calibration can take more than 50
                    // frames. Once it finishes, the height is never sampled again.
                    if (groundSamples.Count >= 50)
                    {
                        _groundHeight = groundSamples.Median();
                        foundStableGround = true;
                    }
                }
                else
                {
                    if (nextFrame.HasPoints)
                    {
                        if (_leveledPoints == null)
                        {
                            _leveledPoints = new float[nextFrame.Points.Length];    
                        }
                        // Each calibrated frame overwrites the buffer with the newest points.
                        Array.Copy(nextFrame.Points, _leveledPoints, nextFrame.Points.Length);
                    }
                }
                
                // Frames are published during calibration too.
                await Broker.WriteAsync(nextFrame, cancellationToken);
            }
         }
        catch (Exception ex)
        {
            // Any exception ends capture after logging.
            Logger.LogError(ex, "Error occurred collecting frame data");
        }
        finally
        {
            // The left image is freed only when it holds a CPU pointer.
            if (leftImageMat != null)
            {
                var nativePtr = leftImageMat.GetPtr(sl.MEM.CPU);
                if (nativePtr != nint.Zero)
                {
                    leftImageMat.Free(sl.MEM.BOTH);
                }
            }

            // The camera is closed on every exit: end of recording, cancellation or exception.
            Zed.Close();
        }
    }
    
    /// <summary>
    /// The casts to int truncate toward zero, so a vertex at 10.9 counts as 10.
    /// </summary>
    private static void GetRoiBounds(Vector2[] roi, out int minX, out int maxX, out int minY, out int maxY)
    {
        minX = int.MaxValue; maxX = int.MinValue;
        minY = int.MaxValue; maxY = int.MinValue;
    
        foreach (var p in roi)
        {
            int x = (int)p.X;
            int y = (int)p.Y;
            if (x < minX) minX = x;
            if (x > maxX) maxX = x;
            if (y < minY) minY = y;
            if (y > maxY) maxY = y;
        }
    }

    /// <summary>
    /// Get the fork height within the Region of Interest (ROI)
    /// </summary>
    /// <param name="forkRoi">Region of interest</param>
    /// <returns>Fork height</returns>
    public float? GetForkHeight(Vector2[] forkRoi)
    {
        // An ROI needs at least two vertices to form a bounding box.
        if (_leveledPoints == null || forkRoi == null || forkRoi.Length < 2)
        {
            return null;
        }
        
        int camWidth = WIDTH;
        int camHeight = HEIGHT;

        GetRoiBounds(forkRoi, out int minX, out int maxX, out int minY, out int maxY);

        // Pixel count comes from the buffer length divided by four floats per pixel.
        int totalPixels = _leveledPoints.Length / 4; // 960 * 600 = 576,000
        
        List<float> heightSamples = new List<float>();
        
        for (int i = 0; i < totalPixels; i++)
        {
            // Row-major index: with a width of 960, i = 1925 gives x = 5 and y = 2.
            int x = i % camWidth;
            int y = i / camWidth;
            
            // Stops if the buffer holds more rows than the fixed height.
            if (y >= camHeight) break;

            // Only look at pixels inside the bounding box of the ROI
            if (x >= minX && x <= maxX && y >= minY && y <= maxY)
            {
                // Offset 1 holds the Y value, and offset 2 holds the forward (Z) distance.
                float height = _leveledPoints[i * 4 + 1];
                float forwardDistance = _leveledPoints[i * 4 + 2];

                // Pixel must be 0.05m (5cm) beyond the ground height
                if (height < _groundHeight - 0.05f && forwardDistance <= 1.5f)
                {
                    heightSamples.Add(height);
                }
            }
        }

        if (heightSamples.Count == 0) return null;
        
        // The median keeps single outlier points from shifting the result.
        return heightSamples.Median(); 
    }

    protected override Task InitializeInternalAsync(IAppState appState, ICameraConfiguration configuration)
    {
        // This camera needs no setup beyond the base class.
        return Task.CompletedTask;
    }
}
