using System.Runtime.InteropServices;
using Fenlevan.Edge.GraphQL;
using Fenlevan.Edge.Server.Spatial;
using sl;
using SensorsData = sl.SensorsData;

namespace Fenlevan.Edge.Server.Hardware.Models;

/// <summary>
/// Per-frame container meant for reuse. Reset starts a new frame, and each Populate method fills
/// one part and sets its Has flag. The arrays survive Reset while the resolution is unchanged.
/// </summary>
public class FrameData : IFrameData
{
    public Guid FrameId { get; set; }
    public Guid SessionId { get; set; }
    public Position? Position { get; set; }
    public Position? UnlocalizedPosition { get; set; }
    public bool IsLocalized { get; set; }
    public byte[]? LeftImage { get; set; }
    public float[]? Points { get; set; }
    public float[]? DepthMap { get; set; }
    public Resolution Resolution { get; set; }
    public int Frame { get; set; }
    public DateTime Timestamp { get; set; }
    public SensorsData? SensorData { get; set; } = null;

    // Odometer data for this frame
    public long OdometerDistance { get; set; }
    public long PeriodicOdometerDistance { get; set; }
    public long PeriodicOdometerRotation { get; set; }
    public long SpeedKph { get; set; }
    public VehicleMotionState MotionState { get; set; }

    public List<DetectedObject> DetectedObjects { get; set; } = new();
    
    /// <summary>
    /// Only Reset and the Populate methods change these flags. Check them rather than null, since
    /// arrays can hold an earlier frame's data.
    /// </summary>
    public bool HasPosition { get; private set; }
    public bool HasLeftImage { get; private set; }
    public bool HasPoints { get; private set; }
    public bool HasSensorData { get; private set; }
    public bool HasDepth { get; private set; }

    public void Reset(
        Guid cameraSessionId,
        Resolution resolution,
        DateTime timestamp,
        bool isLocalized,
        int frame = 0)
    {
        // The arrays are sized from the resolution. Dropping them on a size change makes the
        // Populate methods allocate new ones, while same-size frames reuse them.
        if (resolution.width != Resolution.width || resolution.height != Resolution.height)
        {
            LeftImage = null;
            Points = null;
            DepthMap = null;
        }
            
        // Reset or initialize properties
        SessionId = cameraSessionId;
        // A new id on every Reset, so a reused object never repeats a FrameId.
        FrameId = Guid.NewGuid();
        Resolution = resolution;
        Timestamp = timestamp;
        Frame = frame;
        Position = null;
        UnlocalizedPosition = null;
        SensorData = null;
        IsLocalized = isLocalized;
            
        // Reset odometer data
        MotionState = VehicleMotionState.Unknown;
        OdometerDistance = 0;
        PeriodicOdometerDistance = 0;
        PeriodicOdometerRotation = 0;
        SpeedKph = 0;

        // Clear collections
        DetectedObjects = new List<DetectedObject>();
        HasPosition = false;
        HasLeftImage = false;
        HasPoints = false;
        HasDepth = false;
        HasSensorData = false;
    }

    // Attach or update Positioning data
    public void PopulatePositioning(Position position, Position? unlocalized = null)
    {
        Position = position;
        UnlocalizedPosition = unlocalized;
        HasPosition = true;
    }

    // Populate LeftImage from a captured Frame
    public ERROR_CODE PopulateLeftImage(Camera zed, ref Mat? leftImageMat)
    {
        var leftError = ERROR_CODE.SUCCESS;

        // Ensure LeftImage is initialized with the correct size
        if (LeftImage == null)
        {
            // Four bytes per pixel to match MAT_8U_C4, e.g. 1280x720 gives 3,686,400 bytes.
            var imageSize = Resolution.width * Resolution.height *
                            4;
            LeftImage = new byte[imageSize];
        }
            
        // The Mat comes in by ref so the caller keeps it and reuses it across frames. It is
        // created only when the caller has none.
        if (leftImageMat == null)
        {
            leftImageMat = new Mat(Resolution, MAT_TYPE.MAT_8U_C4, MEM.CPU);
        }


        // On failure this returns early. HasLeftImage stays false and LeftImage keeps whatever it
        // held before.
        leftError = zed.RetrieveImage(leftImageMat, VIEW.LEFT, MEM.CPU, Resolution);
        if (leftError != ERROR_CODE.SUCCESS)
        {
            return leftError;
        }

        // Get the pointer to the unmanaged memory of the Mat
        var matPtr = leftImageMat.GetPtr(MEM.CPU);

        // Copy the pixel data from the Mat to the byte array
        Marshal.Copy(matPtr, LeftImage, 0, LeftImage.Length);
        HasLeftImage = true;
        return leftError;
    }

    public ERROR_CODE PopulateWorldPoint(Camera zed, ref Mat? worldPointMat, System.Numerics.Quaternion? rotation, bool shouldRotate = false)
    {
        var error = ERROR_CODE.SUCCESS;

        // Ensure Points is initialized with the correct size
        if (Points == null)
        {
            // Four floats per pixel for MAT_32F_C4 (X, Y, Z and a fourth channel), e.g. 1280x720
            // gives 3,686,400 floats.
            var imageSize = Resolution.width * Resolution.height *
                            4;
            Points = new float[imageSize];
        }
            
        if (worldPointMat == null)
        {
            worldPointMat = new Mat(Resolution, MAT_TYPE.MAT_32F_C4, MEM.CPU);
        }
            
        error = zed.RetrieveMeasure(worldPointMat, MEASURE.XYZ, MEM.CPU, Resolution);
        if (error != ERROR_CODE.SUCCESS)
        {
            return error;
        }

        // Apply rotation to the points if needed
        if (shouldRotate && rotation.HasValue)
        {
            // Rotation happens in place, so the caller's Mat also ends up holding the rotated
            // points.
            var rotationMatrix = QuaternionToMatrix3x3(rotation.Value);
            RotateMatF32C4Fast(worldPointMat, rotationMatrix);
        }

        // Get the pointer to the unmanaged memory of the Mat
        var matPtr = worldPointMat.GetPtr(MEM.CPU);

        // Copy the point data from the Mat to the float array
        Marshal.Copy(matPtr, Points, 0, Points.Length);
        HasPoints = true;
        return error;
    }

    /// <summary>
    /// Unit-quaternion to rotation matrix formula. A non-unit q also scales the points. Identity q
    /// (0,0,0,1) gives the identity matrix.
    /// </summary>
    public static float[,] QuaternionToMatrix3x3(System.Numerics.Quaternion q)
    {
        // Precompute squared terms
        var qx2 = q.X * q.X;
        var qy2 = q.Y * q.Y;
        var qz2 = q.Z * q.Z;

        // Precompute x*y, x*z, y*z, etc.
        var xy = q.X * q.Y;
        var xz = q.X * q.Z;
        var yz = q.Y * q.Z;
        var wx = q.W * q.X;
        var wy = q.W * q.Y;
        var wz = q.W * q.Z;

        return new float[,]
        {
            { 1 - 2 * (qy2 + qz2), 2 * (xy - wz), 2 * (xz + wy) },
            { 2 * (xy + wz), 1 - 2 * (qx2 + qz2), 2 * (yz - wx) },
            { 2 * (xz - wy), 2 * (yz + wx), 1 - 2 * (qx2 + qy2) }
        };
    }
    
    /// <summary>
    /// In-place rotate all X,Y,Z components of a MAT_32F_C4 "worldPointMat" (XYZ + dummy) 
    /// by rotation matrix R. Assumes zero translation for the rotation (pure rotation).
    /// </summary>
    /// <param name="mat">A Mat of type MAT_32F_C4.</param>
    /// <param name="R">
    /// The 3x3 rotation matrix in row-major order.
    /// R = [
    ///   [r00, r01, r02],
    ///   [r10, r11, r12],
    ///   [r20, r21, r22]
    /// ]
    /// </param>
    private static unsafe void RotateMatF32C4Fast(Mat mat, float[,] R)
    {
        // The loop walks width*height pixels of four floats each, back to back. It assumes no
        // padding between rows.
        int width = mat.GetWidth();
        int height = mat.GetHeight();
        int count = width * height; // total pixels

        // Get raw pointer to the CPU memory in float format
        float* basePtr = (float*)mat.GetPtr(MEM.CPU);

        // Extract rotation coefficients to locals
        float r00 = R[0, 0];
        float r01 = R[0, 1];
        float r02 = R[0, 2];
        float r10 = R[1, 0];
        float r11 = R[1, 1];
        float r12 = R[1, 2];
        float r20 = R[2, 0];
        float r21 = R[2, 1];
        float r22 = R[2, 2];

        // For MAT_32F_C4, each pixel has 4 floats: X, Y, Z, dummy
        for (int i = 0; i < count; i++)
        {
            // All three coordinates are read before any write, because each output row uses the
            // original x, y and z.
            float x = basePtr[0];
            float y = basePtr[1];
            float z = basePtr[2];

            basePtr[0] = r00 * x + r01 * y + r02 * z;
            basePtr[1] = r10 * x + r11 * y + r12 * z;
            basePtr[2] = r20 * x + r21 * y + r22 * z;

            basePtr += 4; // Move to the next pixel
        }
    }
    
    public ERROR_CODE PopulateDepthMap(Camera zed, ref Mat? depthMat)
    {
        var error = ERROR_CODE.SUCCESS;
        
        if (DepthMap == null)
        {
            // Depth is one float per pixel, e.g. 1280x720 gives 921,600 floats.
            var size = Resolution.width * Resolution.height;
            DepthMap = new float[size];
        }      
        if (depthMat == null)
        {
            depthMat = new Mat(Resolution, MAT_TYPE.MAT_32F_C1, MEM.CPU);
        }

        error = zed.RetrieveMeasure(depthMat, MEASURE.DEPTH, MEM.CPU, Resolution);
        if (error != ERROR_CODE.SUCCESS)
        {
            return error;
        }
            
        // Get depth data
        var matPtr = depthMat.GetPtr(MEM.CPU);
        Marshal.Copy(matPtr, DepthMap, 0, DepthMap.Length);


        HasDepth = true;
        return error;
    }

    public ERROR_CODE PopulateSensorData(Camera zed, ref SensorsData sensorData)
    {
        var error = ERROR_CODE.SUCCESS;
        error = zed.GetSensorsData(ref sensorData, TIME_REFERENCE.IMAGE);

        if (error != ERROR_CODE.SUCCESS)
        {
            return error;
        }

        // Only a successful call replaces SensorData. On error the previous value stays and
        // HasSensorData stays false.
        SensorData = sensorData;
        HasSensorData = true;

        return error;
    }

    public void AddDetectedObject(DetectedObject detectedObject)
    {
        DetectedObjects.Add(detectedObject);
    }

    /// <summary>
    /// No flag is set here. After Reset these fields stay zero and Unknown until this is called.
    /// </summary>
    public void PopulateOdometerData(CameraOdometer.OdometryData odometryData)
    {
        OdometerDistance = odometryData.CumulativeDistance;
        SpeedKph = odometryData.SpeedKph;
        MotionState = odometryData.MotionState;
        PeriodicOdometerDistance = odometryData.PeriodicDistance;
        PeriodicOdometerRotation = odometryData.PeriodicRotation;
    }
}
