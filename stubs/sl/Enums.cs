// Stand-in device for the stereo camera SDK `sl`: the enums the server code names, with the members it uses.
namespace sl;

public enum ERROR_CODE { SUCCESS = 0, FAILURE, CAMERA_NOT_DETECTED, CAMERA_NOT_INITIALIZED, INVALID_FUNCTION_CALL, INVALID_SVO_FILE, END_OF_SVO_FILE_REACHED }
public enum INPUT_TYPE { USB, SVO }
public enum MODEL { ZED, ZED_M, ZED2, ZED2i, ZED_X, ZED_XM }
public enum CAMERA_STATE { AVAILABLE, NOT_AVAILABLE }
public enum RESOLUTION { HD2K, HD1080, HD1200, HD720, SVGA, VGA, AUTO }
public enum UNIT { METER }
/// <summary>IMAGE: x right, y down, z forward (right-handed, Y down).</summary>
public enum COORDINATE_SYSTEM { IMAGE }
public enum DEPTH_MODE { NONE, PERFORMANCE, QUALITY, ULTRA, NEURAL }
public enum REFERENCE_FRAME { WORLD, CAMERA }
public enum POSITIONAL_TRACKING_STATE { OK, OFF }
public enum MEM { CPU = 1, BOTH = 3 }
public enum MAT_TYPE { MAT_32F_C1, MAT_32F_C4, MAT_8U_C4 }
public enum VIEW { LEFT }
public enum MEASURE { DEPTH, XYZ }
public enum TIME_REFERENCE { IMAGE }
public enum OBJECT_DETECTION_MODEL { MULTI_CLASS_BOX_FAST }
public enum OBJECT_CLASS { PERSON = 0, VEHICLE = 1 }
/// <summary>Order matches the hub's heading states (the telemetry casts the number).</summary>
public enum HEADING_STATE { GOOD, OK, NOT_GOOD, NOT_CALIBRATED, MAG_NOT_AVAILABLE }
