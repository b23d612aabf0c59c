// Stand-in device for the stereo camera SDK `sl`: a simulated camera. It reports the cameras of SL_STANDIN_CAMERAS
// (see Scene.cs) and computes every frame from the shared scene: each Grab takes the vehicle's pose at that instant,
// images and measures are ray-cast per pixel with the pinhole intrinsics it reports, objects are the persons in view.
using System.Numerics;

namespace sl;

public class Camera(int id)
{
    private static readonly HashSet<uint> Opened = [];
    private Rig? _rig;
    private InitParameters _init = new();
    private Resolution _size;
    private float _fx, _fy, _cx, _cy, _fps, _minDepth, _maxDepth;
    private bool _tracking, _objects, _depth;
    private int _frame;
    private double _time;
    private World _world;
    private REFERENCE_FRAME _frameOfMeasures;
    private (Vector3 Position, Quaternion Rotation) _pose, _previous, _origin;
    private (int Frame, int Width, int Height, float[] Points, uint[] Colours)? _render;

    public static DeviceProperties[] GetDeviceList(out int nbDevices)
    {
        nbDevices = Scene.Rigs.Length;
        lock (Opened)
            return Scene.Rigs.Select((r, i) => new DeviceProperties { id = i, sn = r.Serial, cameraModel = r.Model, inputType = INPUT_TYPE.USB,
                cameraState = Opened.Contains(r.Serial) ? CAMERA_STATE.NOT_AVAILABLE : CAMERA_STATE.AVAILABLE }).ToArray();
    }

    public ERROR_CODE Open(ref InitParameters initParameters)
    {
        if (initParameters.inputType == INPUT_TYPE.SVO || !string.IsNullOrEmpty(initParameters.pathSVO)) return ERROR_CODE.INVALID_SVO_FILE; // no recordings here
        var p = initParameters;
        var rig = p.serialNumber != 0 ? Scene.Rigs.FirstOrDefault(r => r.Serial == p.serialNumber) : id < Scene.Rigs.Length ? Scene.Rigs[id] : null;
        if (rig == null) return ERROR_CODE.CAMERA_NOT_DETECTED;
        lock (Opened) if (!Opened.Add(rig.Serial)) return ERROR_CODE.CAMERA_NOT_DETECTED;
        (_rig, _init, _frame, _tracking, _objects, _render) = (rig, p, 0, false, false, null);
        _size = p.resolution switch
        {
            RESOLUTION.HD2K => new(2208, 1242), RESOLUTION.HD1080 => new(1920, 1080), RESOLUTION.HD1200 => new(1920, 1200),
            RESOLUTION.SVGA => new(960, 600), RESOLUTION.VGA => new(672, 376), _ => new(1280, 720),
        };
        (_fx, _fy, _cx, _cy) = (0.4f * _size.width, 0.4f * _size.width, _size.width / 2f, _size.height / 2f); // about 100 degrees across
        _fps = MathF.Min(p.cameraFPS > 0 ? p.cameraFPS : 30, Scene.MaxFps);
        (_minDepth, _maxDepth) = (p.depthMinimumDistance > 0 ? p.depthMinimumDistance : 0.3f, p.depthMaximumDistance > 0 ? p.depthMaximumDistance : 20);
        Advance(Scene.Now);
        _origin = _previous = _pose;
        return ERROR_CODE.SUCCESS;
    }

    public void Close()
    {
        if (_rig != null) lock (Opened) Opened.Remove(_rig.Serial);
        (_rig, _render) = (null, null);
    }

    public CameraInformation GetCameraInformation(Resolution resolution = default)
    {
        var r = resolution.width > 0 ? resolution : _size;
        float sx = (float)r.width / _size.width, sy = (float)r.height / _size.height;
        return new CameraInformation
        {
            serialNumber = _rig?.Serial ?? 0, cameraModel = _rig?.Model ?? default, inputType = _init.inputType,
            cameraConfiguration = new CameraConfig { fps = _fps, resolution = r, calibrationParameters = new CalibrationParameters
                { leftCam = new CameraParameters { fx = _fx * sx, fy = _fy * sy, cx = _cx * sx, cy = _cy * sy, disto = new double[5], resolution = r } } },
        };
    }

    public ERROR_CODE EnablePositionalTracking(ref PositionalTrackingParameters positionalTrackingParameters)
    {
        if (_rig == null) return ERROR_CODE.CAMERA_NOT_INITIALIZED;
        (_tracking, _origin, _previous) = (true, _pose, _pose);
        return ERROR_CODE.SUCCESS;
    }

    /// <summary>Waits for the next frame time, then takes the scene at that instant.</summary>
    public ERROR_CODE Grab(ref RuntimeParameters runtimeParameters)
    {
        if (_rig == null) return ERROR_CODE.CAMERA_NOT_INITIALIZED;
        var wait = _time + 1 / _fps - Scene.Now;
        if (wait > 0) Thread.Sleep(TimeSpan.FromSeconds(wait));
        _previous = _pose;
        Advance(Scene.Now);
        _frame++;
        _frameOfMeasures = runtimeParameters.Frame;
        _depth = runtimeParameters.Depth && _init.depthMode != DEPTH_MODE.NONE;
        return ERROR_CODE.SUCCESS;
    }

    private void Advance(double time)
    {
        (_time, _world) = (time, Scene.At(time));
        _pose = Scene.CameraPose(_rig!, _world);
    }

    public INPUT_TYPE GetInputType() => _init.inputType;
    public int GetSVOPosition() => -1; // live input only

    /// <summary>CAMERA: the motion since the previous frame, in the previous camera frame. WORLD: the pose in the frame the camera had when tracking started.</summary>
    public POSITIONAL_TRACKING_STATE GetPosition(ref Pose pose, REFERENCE_FRAME referenceType = REFERENCE_FRAME.WORLD)
    {
        if (!_tracking) return POSITIONAL_TRACKING_STATE.OFF;
        var from = referenceType == REFERENCE_FRAME.CAMERA ? _previous : _origin;
        var inverse = Quaternion.Inverse(from.Rotation);
        pose.translation = Vector3.Transform(_pose.Position - from.Position, inverse);
        pose.rotation = inverse * _pose.Rotation;
        pose.timestamp = Scene.TimestampNs(_time);
        return POSITIONAL_TRACKING_STATE.OK;
    }

    public ERROR_CODE RetrieveImage(Mat mat, VIEW view, MEM mem = MEM.CPU, Resolution resolution = default)
    {
        if (_rig == null) return ERROR_CODE.CAMERA_NOT_INITIALIZED;
        // The view and mem arguments are ignored: every call renders the simulated left image into
        // CPU memory, whereas the SDK returns the view asked for in the memory asked for.
        var r = Render(resolution);
        mat.Alloc(new(r.Width, r.Height), MAT_TYPE.MAT_8U_C4);
        unsafe { r.Colours.CopyTo(new Span<uint>((void*)mat.GetPtr(), r.Colours.Length)); }
        return ERROR_CODE.SUCCESS;
    }

    /// <summary>DEPTH: z in metres, +inf beyond the maximum depth, -inf nearer than the minimum. XYZ: x, y, z, 0 in the grab's reference frame, NaN where depth is out of range.</summary>
    public unsafe ERROR_CODE RetrieveMeasure(Mat mat, MEASURE measure, MEM mem = MEM.CPU, Resolution resolution = default)
    {
        if (_rig == null) return ERROR_CODE.CAMERA_NOT_INITIALIZED;
        if (!_depth) return ERROR_CODE.INVALID_FUNCTION_CALL;
        var r = Render(resolution);
        int n = r.Width * r.Height;
        mat.Alloc(new(r.Width, r.Height), measure == MEASURE.DEPTH ? MAT_TYPE.MAT_32F_C1 : MAT_TYPE.MAT_32F_C4);
        var o = (float*)mat.GetPtr();
        var world = _frameOfMeasures == REFERENCE_FRAME.WORLD ? ToWorld() : (Vector3.Zero, Quaternion.Identity);
        for (int i = 0; i < n; i++)
        {
            var p = new Vector3(r.Points[3 * i], r.Points[3 * i + 1], r.Points[3 * i + 2]);
            bool valid = p.Z >= _minDepth && p.Z <= _maxDepth;
            if (measure == MEASURE.DEPTH) o[i] = valid ? p.Z : p.Z > _maxDepth ? float.PositiveInfinity : float.NegativeInfinity;
            else
            {
                var q = valid ? Vector3.Transform(p, world.Item2) + world.Item1 : new Vector3(float.NaN);
                (o[4 * i], o[4 * i + 1], o[4 * i + 2], o[4 * i + 3]) = (q.X, q.Y, q.Z, 0);
            }
        }
        return ERROR_CODE.SUCCESS;
    }

    private (Vector3, Quaternion) ToWorld()
    {
        var inverse = Quaternion.Inverse(_origin.Rotation);
        return (Vector3.Transform(_pose.Position - _origin.Position, inverse), inverse * _pose.Rotation);
    }

    /// <summary>One ray per pixel at the asked size with the intrinsics scaled to it; kept for the other retrieves of the same frame.</summary>
    private (int Frame, int Width, int Height, float[] Points, uint[] Colours) Render(Resolution resolution)
    {
        int w = resolution.width > 0 ? resolution.width : _size.width, h = resolution.height > 0 ? resolution.height : _size.height;
        if (_render is { } c && c.Frame == _frame && c.Width == w && c.Height == h) return c;
        var r = _render is { } old && old.Width == w && old.Height == h ? (_frame, w, h, old.Points, old.Colours) : (_frame, w, h, new float[w * h * 3], new uint[w * h]);
        float fx = _fx * w / _size.width, fy = _fy * h / _size.height, cx = _cx * w / _size.width, cy = _cy * h / _size.height;
        var (origin, rotation, world) = (_pose.Position, _pose.Rotation, _world);
        Parallel.For(0, h, y =>
        {
            for (int x = 0, i = y * w; x < w; x++, i++)
            {
                var ray = new Vector3((x - cx) / fx, (y - cy) / fy, 1);
                var t = Scene.Trace(origin, Vector3.Transform(ray, rotation), world, out r.Item5[i]);
                (r.Item4[3 * i], r.Item4[3 * i + 1], r.Item4[3 * i + 2]) = (ray.X * t, ray.Y * t, t);
            }
        });
        return (_render = r).Value;
    }

    /// <summary>The IMU, barometer, magnetometer and temperature of the frame's instant, from the vehicle's motion.</summary>
    public ERROR_CODE GetSensorsData(ref SensorsData data, TIME_REFERENCE referenceTime = TIME_REFERENCE.IMAGE)
    {
        if (_rig == null) return ERROR_CODE.CAMERA_NOT_INITIALIZED;
        var inverse = Quaternion.Inverse(_pose.Rotation);
        var rate = _world.Speed / Scene.Radius; // rad/s about +y, circle centre at the origin
        var forward = Vector3.Transform(Vector3.UnitZ, _pose.Rotation);
        var acceleration = -rate * rate * new Vector3(_pose.Position.X, 0, _pose.Position.Z) - new Vector3(0, 9.81f, 0); // minus gravity (+y)
        data.imu = new ImuData { available = true, angularVelocity = new Vector3(0, rate * 180 / MathF.PI, 0), linearAcceleration = Vector3.Transform(acceleration, inverse) };
        data.barometer = new BarometerData { available = true, pressure = 1013.25f * MathF.Exp(_pose.Position.Y / 8434f) };
        data.magnetometer = new MagnetometerData
        {
            available = true, magneticField = Vector3.Transform(new Vector3(0, 45, 20), inverse), // north is +z
            magneticHeading = (MathF.Atan2(forward.X, forward.Z) * 180 / MathF.PI + 360) % 360, magnetic_heading_accuracy = 2, magnetic_heading_state = HEADING_STATE.GOOD,
        };
        data.temperatureSensor = new TemperatureSensorData { imu_temp = 30 + 8 * (1 - MathF.Exp((float)-_time / 600)) };
        return ERROR_CODE.SUCCESS;
    }

    /// <summary>The camera's height over the floor along the y-down axis: negative, the floor's y in the camera frame negated (the stand-in cameras are level).</summary>
    public ERROR_CODE FindFloorPlane(ref PlaneData plane, out float playerHeight, Quaternion priorQuat, Vector3 priorTrans)
    {
        // The plane argument is left as passed and the priors are ignored; the SDK detects the
        // floor and fills the plane with its equation and bounds.
        playerHeight = _pose.Position.Y;
        return _rig == null ? ERROR_CODE.CAMERA_NOT_INITIALIZED : ERROR_CODE.SUCCESS;
    }

    public ERROR_CODE EnableObjectDetection(ref ObjectDetectionParameters objectDetectionParameters)
    {
        // The parameters are not read and no model is loaded; any call on an opened camera enables
        // detection of persons only, whereas the SDK sets up the detection model the parameters
        // name.
        _objects = _rig != null;
        return _objects ? ERROR_CODE.SUCCESS : ERROR_CODE.CAMERA_NOT_INITIALIZED;
    }

    public ERROR_CODE SetObjectDetectionRuntimeParameters(ObjectDetectionRuntimeParameters parameters, uint instanceID = 0) =>
        _objects ? ERROR_CODE.SUCCESS : ERROR_CODE.INVALID_FUNCTION_CALL;

    /// <summary>The persons in view and not hidden: box of their cylinder projected (clipped to the image), confidence the visible share of it, centre position in the grab's reference frame.</summary>
    public ERROR_CODE RetrieveObjects(ref Objects objects, ref ObjectDetectionRuntimeParameters parameters, uint instanceID = 0)
    {
        if (!_objects) return ERROR_CODE.INVALID_FUNCTION_CALL;
        const int person = (int)OBJECT_CLASS.PERSON;
        var threshold = parameters.objectConfidenceThreshold?[person] > 0 ? parameters.objectConfidenceThreshold[person] : parameters.detectionConfidenceThreshold;
        var found = new List<ObjectData>();
        var inverse = Quaternion.Inverse(_pose.Rotation);
        foreach (var feet in parameters.objectClassFilter?[person] == 0 ? [] : Scene.Persons)
        {
            float u0 = float.MaxValue, v0 = float.MaxValue, u1 = float.MinValue, v1 = float.MinValue;
            bool behind = false;
            for (int k = 0; k < 8; k++)
            {
                var corner = feet + new Vector3((k & 1) == 0 ? -Scene.PersonRadius : Scene.PersonRadius, (k & 2) == 0 ? 0 : -Scene.PersonHeight, (k & 4) == 0 ? -Scene.PersonRadius : Scene.PersonRadius);
                var c = Vector3.Transform(corner - _pose.Position, inverse);
                behind |= c.Z < 0.1f;
                (u0, u1, v0, v1) = (MathF.Min(u0, _fx * c.X / c.Z + _cx), MathF.Max(u1, _fx * c.X / c.Z + _cx), MathF.Min(v0, _fy * c.Y / c.Z + _cy), MathF.Max(v1, _fy * c.Y / c.Z + _cy));
            }
            var centre = feet - new Vector3(0, Scene.PersonHeight / 2, 0);
            var local = Vector3.Transform(centre - _pose.Position, inverse);
            if (behind || local.Z < _minDepth || local.Z > _maxDepth) continue;
            float cu0 = Math.Clamp(u0, 0, _size.width - 1), cu1 = Math.Clamp(u1, 0, _size.width - 1), cv0 = Math.Clamp(v0, 0, _size.height - 1), cv1 = Math.Clamp(v1, 0, _size.height - 1);
            var confidence = 99 * (cu1 - cu0) * (cv1 - cv0) / ((u1 - u0) * (v1 - v0));
            var distance = Vector3.Distance(centre, _pose.Position);
            if (confidence <= 0 || confidence < threshold || Scene.Trace(_pose.Position, (centre - _pose.Position) / distance, _world, out _) < distance - Scene.PersonRadius - 0.01f) continue;
            var world = ToWorld();
            // Only the label, confidence, position and 2D box are set; the SDK also fills in each
            // object's id, tracking state, velocity and 3D bounding box.
            found.Add(new ObjectData
            {
                label = OBJECT_CLASS.PERSON, confidence = confidence,
                position = _frameOfMeasures == REFERENCE_FRAME.WORLD ? Vector3.Transform(local, world.Item2) + world.Item1 : local,
                boundingBox2D = [new(cu0, cv0), new(cu1, cv0), new(cu1, cv1), new(cu0, cv1)],
            });
        }
        (objects.numObject, objects.objectData) = (found.Count, found.ToArray());
        return ERROR_CODE.SUCCESS;
    }
}
