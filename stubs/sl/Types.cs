// Stand-in device for the stereo camera SDK `sl`: parameter and result types with the fields the server code uses.
// Lengths are metres, angles of the IMU degrees per second, pressure hPa, magnetic field microtesla.
using System.Numerics;

namespace sl;

public struct Resolution(int width, int height)
{
    public int width = width;
    public int height = height;
}

public struct DeviceProperties
{
    public int id;
    public uint sn;
    public MODEL cameraModel;
    public INPUT_TYPE inputType;
    public CAMERA_STATE cameraState;
}

public class InitParameters
{
    public INPUT_TYPE inputType = INPUT_TYPE.USB;
    public string? pathSVO;
    public uint serialNumber;
    public RESOLUTION resolution = RESOLUTION.AUTO;
    public int cameraFPS;
    public UNIT coordinateUnits = UNIT.METER;
    public COORDINATE_SYSTEM coordinateSystem = COORDINATE_SYSTEM.IMAGE;
    public DEPTH_MODE depthMode = DEPTH_MODE.ULTRA;
    public float depthMinimumDistance = -1;
    public float depthMaximumDistance = -1;
}

/// <summary>The first argument is the frame of XYZ measures and object positions; the thresholds and fill mode only shape a real matcher.</summary>
public class RuntimeParameters
{
    internal readonly REFERENCE_FRAME Frame;
    internal readonly bool Depth;

    public RuntimeParameters(REFERENCE_FRAME referenceFrame = REFERENCE_FRAME.CAMERA, bool enableDepth = true, int confidenceThreshold = 95,
        int textureConfidenceThreshold = 100, bool enableFillMode = false, bool measure3DReferenceFrame = false) => (Frame, Depth) = (referenceFrame, enableDepth);
}

public class PositionalTrackingParameters;

public struct Pose
{
    public Vector3 translation;
    public Quaternion rotation;
    public ulong timestamp;
}

public struct PlaneData;

public struct CameraParameters
{
    public float fx, fy, cx, cy;
    public double[] disto;
    public Resolution resolution;
}

public struct CalibrationParameters
{
    public CameraParameters leftCam;
}

public struct CameraConfig
{
    public CalibrationParameters calibrationParameters;
    public float fps;
    public Resolution resolution;
}

public struct CameraInformation
{
    public uint serialNumber;
    public MODEL cameraModel;
    public INPUT_TYPE inputType;
    public CameraConfig cameraConfiguration;
}

public struct ImuData
{
    public bool available;
    public Vector3 angularVelocity;
    public Vector3 linearAcceleration;
}

public struct BarometerData
{
    public bool available;
    public float pressure;
}

public struct MagnetometerData
{
    public bool available;
    public Vector3 magneticField;
    public float magneticHeading;
    public float magnetic_heading_accuracy;
    public HEADING_STATE magnetic_heading_state;
}

public struct TemperatureSensorData
{
    public float imu_temp;
}

public struct SensorsData
{
    public ImuData imu;
    public BarometerData barometer;
    public MagnetometerData magnetometer;
    public TemperatureSensorData temperatureSensor;
}

public struct ObjectDetectionParameters
{
    public OBJECT_DETECTION_MODEL detectionModel;
    public bool enableObjectTracking;
    public bool enableSegmentation;
}

/// <summary>Arrays are indexed by OBJECT_CLASS; a filter slot of 0 drops that class, a threshold slot above 0 replaces the general one.</summary>
public struct ObjectDetectionRuntimeParameters
{
    public float detectionConfidenceThreshold;
    public int[] objectClassFilter;
    public int[] objectConfidenceThreshold;
}

public struct ObjectData
{
    public OBJECT_CLASS label;
    public float confidence;
    public Vector3 position;
    /// <summary>Corners in pixels of the camera resolution: top-left, top-right, bottom-right, bottom-left.</summary>
    public Vector2[] boundingBox2D;
}

public struct Objects
{
    public int numObject;
    public ObjectData[] objectData;
}
