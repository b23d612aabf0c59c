/*
 * Keeps the application's state in a single in-memory AppState, exposes it through read-only
 * properties, and persists it as indented JSON in appstate.json under the app data directory. The
 * constructor loads the file once. Afterwards, changes go through Set, which runs a caller's
 * changer against this object under a one-slot semaphore, stamps LastUpdated, and writes the file
 * at most once per STORE_DELAY unless forced. The nested converters map interface-typed members to
 * their concrete classes so the JSON round-trips, and the nested changers edit camera and
 * registration objects in place.
 */
using System.Text.Json;
using System.Text.Json.Serialization;
using Fenlevan.Edge.GraphQL;
using Fenlevan.Edge.Server.Database.ValueObjects;
using Fenlevan.Edge.Server.Helpers;
using Fenlevan.Edge.Server.GraphQL.Client.Inputs;
using Fenlevan.Edge.Server.StateManagement.Models;

namespace Fenlevan.Edge.Server.StateManagement;

public class StateRepository : IAppState, IStateChanger
{
    /// <summary>
    /// Minimum gap between two disk writes made by Set without force.
    /// </summary>
    private static readonly TimeSpan STORE_DELAY = TimeSpan.FromSeconds(10);
    /// <summary>
    /// With an initial and maximum count of 1, only one Set call runs its changer and its write at
    /// a time; WaitAsync lets callers wait without blocking a thread.
    /// </summary>
    private readonly SemaphoreSlim _stateLock = new(1, 1);
    /// <summary>
    /// False when an existing file could not be parsed. PersistAtomic then refuses to write, so
    /// that file is not overwritten with the fresh default state for the rest of this instance's
    /// life.
    /// </summary>
    private readonly bool _loadedFromDisk;

    /// <summary>
    /// Enums are written as names. The three custom converters let System.Text.Json read and write
    /// the interface-typed members, which it cannot instantiate by itself.
    /// </summary>
    private static readonly JsonSerializerOptions JsonOptions = new()
    {
        WriteIndented = true,
        Converters =
        {
            new JsonStringEnumConverter(),
            new CameraConfigurationConverter(),
            new RegistrationStateConverter(),
            new CameraConfigurationListConverter()
        }
    };

    /// <summary>
    /// Assigned only while loading in the constructor; afterwards it is mutated in place.
    /// </summary>
    private AppState _state = new();
    public bool IsMoving => _state.IsMoving;
    public bool IsUserLoggedIn => _state.IsUserLoggedIn;
    public bool IsPoweredOn => _state.IsPoweredOn;
    public bool HasLoad => _state.HasLoad;
    public Vector3 LastTranslation => _state.LastTranslation;
    public Quaternion LastRotation => _state.LastRotation;
    public long OdometryDistance => _state.OdometryDistance;
    public long SpeedKph => _state.SpeedKph;
    public long SpeedMps => _state.SpeedMps;
    public bool IsLocalized => _state.IsLocalized;
    public List<ICameraConfiguration> CameraConfigurations => _state.CameraConfigurations;
    public DateTime? LastUpdated => _state.LastUpdated;
    public IRegistrationState? Registration => _state.Registration;
    public Vector3 VehicleTranslation => _state.VehicleTranslation;
    public Quaternion VehicleRotation => _state.VehicleRotation;
    public Guid CameraSessionId => _state.CameraSessionId;
    public string? Username => _state.Username;
    private readonly ILogger<StateRepository> _logger;
    public VehicleMotionState VehicleMotionState => _state.VehicleMotionState;
    /// <summary>
    /// Null in a fresh state until SetMapBounds runs, because AppState.MapBounds has no
    /// initializer.
    /// </summary>
    public Boundary MapBounds => _state.MapBounds;
    /// <summary>
    /// Starting at MinValue makes the first Set call always write, whatever its force flag.
    /// </summary>
    private DateTime _lastStored = DateTime.MinValue;

    public StateRepository(ILogger<StateRepository> logger)
    {
        _logger = logger;
        _loadedFromDisk = LoadPersisted();
    }

    private static FileInfo GetStateFileInfo()
    {

        DirectoryInfo directory = FileSystemHelper.GetAppDataDirectory();
        var path = System.IO.Path.Combine(directory.FullName, "appstate.json");

        return new FileInfo(path);
    }

    /// <summary>
    /// Writes the whole state to a .tmp file beside the real one, then swaps it in with
    /// File.Replace, so a crash mid-write leaves the previous file in place. File.Replace needs the
    /// destination to exist, which LoadPersisted ensures by creating the file when it is missing.
    /// The null backup name means no backup copy is kept.
    /// </summary>
    private void PersistAtomic(AppState state)
    {
        if (!_loadedFromDisk)
        {
            _logger.LogWarning("Cannot Persist State as it was never loaded");
            return;
        }

        var fileInfo = GetStateFileInfo();
        var tempPath = fileInfo.FullName + ".tmp";

        using (var stream = new FileStream(
                   tempPath,
                   FileMode.Create,
                   FileAccess.Write,
                   FileShare.None))
        {
            JsonSerializer.Serialize(stream, state, JsonOptions);
            // Forces the bytes out of operating system buffers before the swap, so the file put in
            // place is a complete one.
            stream.Flush(flushToDisk: true);
        }

        File.Replace(tempPath, fileInfo.FullName, null, ignoreMetadataErrors: true);
    }


    /// <summary>
    /// Runs changer against this repository, which implements IStateChanger, so its Set* methods
    /// edit _state while the lock is held. If changer throws, the lock is still released and the
    /// timestamp and write are skipped, but any edits already made stay in memory.
    /// </summary>
    public async Task Set(Action<IStateChanger> changer, bool force = false)
    {
        ArgumentNullException.ThrowIfNull(changer);

        await _stateLock.WaitAsync();
        try
        {
            changer(this);
            // Stamped on every call, even when the write below is skipped, so LastUpdated can be
            // newer than what is on disk.
            _state.LastUpdated = DateTime.UtcNow;

            var now = DateTime.UtcNow;
            // Throttles writes: after a store at 0 s, a call at 4 s only updates memory, while a
            // call at 12 s writes the whole state, including the change from 4 s. Setting force
            // skips this check.
            if (!force && now - _lastStored < STORE_DELAY)
            {
                return;
            }

            // Recorded before writing, so a write that throws still delays the next attempt by
            // STORE_DELAY.
            _lastStored = now;
            PersistAtomic(_state);
        }
        finally
        {
            _stateLock.Release();
        }
    }


    /// <summary>
    /// Returns whether persistence may proceed. A missing file is created with a default state so
    /// that later File.Replace calls have a destination. A file whose JSON is the literal null also
    /// yields a default state, and any read or parse error yields a default state and false.
    /// </summary>
    private bool LoadPersisted()
    {
        var fileInfo = GetStateFileInfo();

        if (!fileInfo.Exists)
        {
            _state = new AppState();
            // Written directly rather than through PersistAtomic, because _loadedFromDisk is still
            // false while the constructor is running this method.
            using var stream1 = new FileStream(
                fileInfo.FullName,
                FileMode.Create,
                FileAccess.Write,
                FileShare.None);
            JsonSerializer.Serialize(stream1, _state, JsonOptions);
            stream1.Flush(flushToDisk: true);
            _logger.LogInformation("State file not found, starting fresh");
            return true;
        }

        try
        {
            using var stream = fileInfo.OpenRead();
            _state = JsonSerializer.Deserialize<AppState>(stream, JsonOptions)
                     ?? new AppState();
            _logger.LogInformation("Successfully Loaded App State");
            return true;
        }
        catch (Exception ex)
        {
            _state = new AppState();
            _logger.LogError(ex, "Failed to load state from disk, starting fresh");
            return false;
        }
    }

    /// <summary>
    /// The Set* methods write straight into _state without taking the lock themselves; when called
    /// through Set, they run under it.
    /// </summary>
    public void SetHasLoad(bool hasLoad)
    {
        _state.HasLoad = hasLoad;
    }

    public void SetIsPoweredOn(bool isPoweredOn)
    {
        _state.IsPoweredOn = isPoweredOn;
    }

    public void SetIsMoving(bool isMoving)
    {
        _state.IsMoving = isMoving;
    }

    public void SetIsUserLoggedIn(bool isUserLoggedIn)
    {
        _state.IsUserLoggedIn = isUserLoggedIn;
    }

    public void SetLastTranslation(Vector3 translation)
    {
        _state.LastTranslation = translation;
    }

    public void SetLastRotation(Quaternion rotation)
    {
        _state.LastRotation = rotation;
    }

    public void SetOdometryDistance(long distance)
    {
        _state.OdometryDistance = distance;
    }

    public void SetSpeedKph(long kph)
    {
        _state.SpeedKph = kph;
    }

    public void SetSpeedMps(long mps)
    {
        _state.SpeedMps = mps;
    }

    public void SetIsLocalized(bool isLocalized)
    {
        _state.IsLocalized = isLocalized;
    }

    public void SetVehiclePosition(Vector3 translation, Quaternion rotation)
    {
        _state.VehicleTranslation = translation;
        _state.VehicleRotation = rotation;
    }

    public void SetUsername(string username)
    {
        _state.Username = username;
    }

    public void SetCameraSessionId(Guid sessionId)
    {
        _state.CameraSessionId = sessionId;
    }

    public void SetMotionState(VehicleMotionState motionState)
    {
        _state.VehicleMotionState = motionState;
    }

    public void SetMapBounds(Boundary boundary)
    {
        _state.MapBounds = boundary;
    }

    /// <summary>
    /// Finds the first configuration with this serial number, or creates and appends one when none
    /// exists, then hands the live object to changer so edits land in the state list directly. Only
    /// CameraConfiguration instances are searched, and with duplicate serials the earlier entry is
    /// the one edited.
    /// </summary>
    public void SetCamera(int serialNumber, Action<ICameraConfigurationChanger> changer)
    {
        var camera = _state.CameraConfigurations.OfType<CameraConfiguration>().FirstOrDefault(c => c.SerialNumber == serialNumber);

        if (camera == null)
        {
            camera = new CameraConfiguration(serialNumber);
            _state.CameraConfigurations.Add(camera);
        }

        changer(new CameraConfigurationChanger(camera));
    }

    /// <summary>
    /// Reuses the existing registration or installs a new one before calling changer, so even a
    /// changer that sets nothing leaves a registration with default values.
    /// </summary>
    public void SetRegistration(Action<IRegistrationStateChanger> changer)
    {
        if (_state.Registration is RegistrationState existingState)
        {
            changer(new RegistrationStateChanger(existingState));
            return;
        }

        var state = new RegistrationState();
        _state.Registration = state;

        changer(new RegistrationStateChanger(state));
    }

    /// <summary>
    /// Plain storage behind the repository. Its own Set throws NotSupportedException, leaving
    /// StateRepository.Set as the way to change it.
    /// </summary>
    private class AppState : IAppState
    {
        public DateTime? LastUpdated { get; set; }
        public bool HasLoad { get; set; }
        public Vector3 LastTranslation { get; set; }
        public Quaternion LastRotation { get; set; }
        public long OdometryDistance { get; set; }
        public long SpeedKph { get; set; }
        public long SpeedMps { get; set; }
        public bool IsLocalized { get; set; }
        public List<ICameraConfiguration> CameraConfigurations { get; set; } = [];
        public IRegistrationState? Registration { get; set; }
        public Vector3 VehicleTranslation { get; set; }
        public Quaternion VehicleRotation { get; set; }
        public Guid CameraSessionId { get; set; }
        public string? Username { get; set; }
        public bool IsMoving { get; set; }
        public bool IsUserLoggedIn { get; set; }
        public bool IsPoweredOn { get; set; }
        public VehicleMotionState VehicleMotionState { get; set; }
        public Boundary MapBounds { get; set; }

        public Task Set(Action<IStateChanger> changer, bool force = false)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Copies the scalar values and clones each camera configuration and the registration into
        /// new objects. MapBounds is shared by reference because Boundary is a class. The cast
        /// throws InvalidCastException if any camera is not a CameraConfiguration.
        /// </summary>
        public AppState Clone() => new()
        {
            LastUpdated = LastUpdated,
            HasLoad = HasLoad,
            IsPoweredOn = IsPoweredOn,
            IsMoving = IsMoving,
            IsUserLoggedIn = IsUserLoggedIn,
            LastTranslation = LastTranslation,
            LastRotation = LastRotation,
            OdometryDistance = OdometryDistance,
            SpeedKph = SpeedKph,
            SpeedMps = SpeedMps,
            IsLocalized = IsLocalized,
            VehicleTranslation = VehicleTranslation,
            VehicleRotation = VehicleRotation,
            CameraSessionId = CameraSessionId,
            Username = Username,
            VehicleMotionState = VehicleMotionState,
            MapBounds = MapBounds,
            CameraConfigurations =
                CameraConfigurations
                    .Cast<CameraConfiguration>()
                    .Select(c => c.Clone())
                    .Cast<ICameraConfiguration>()
                    .ToList(),
            Registration = Registration is RegistrationState r
                ? r.Clone()
                : null
        };
    }

    private class RegistrationState : IRegistrationState
    {
        public string? Name { get; set; }
        public Guid VehicleTypeId { get; set; }
        public decimal Length { get; set; }
        public decimal Width { get; set; }
        public decimal Height { get; set; }

        public RegistrationState Clone() =>
            new()
            {
                Name = Name,
                VehicleTypeId = VehicleTypeId,
                Length = Length,
                Width = Width,
                Height = Height
            };
    }

    /// <summary>
    /// Reads and writes the concrete RegistrationState, and Write's cast throws
    /// InvalidCastException for any other IRegistrationState implementation. Calling the serializer
    /// with the same options does not recurse, because this converter matches only the interface
    /// type.
    /// </summary>
    public class RegistrationStateConverter : JsonConverter<IRegistrationState>
    {
        public override IRegistrationState? Read(ref Utf8JsonReader reader, Type typeToConvert,
            JsonSerializerOptions options)
        {
            return JsonSerializer.Deserialize<RegistrationState>(ref reader, options);
        }

        public override void Write(Utf8JsonWriter writer, IRegistrationState value, JsonSerializerOptions options)
        {
            JsonSerializer.Serialize(writer, (RegistrationState)value, options);
        }
    }

    /// <summary>
    /// Handles the whole camera list property through List&lt;CameraConfiguration&gt;, and a JSON
    /// null reads back as null. Write's cast throws for any item that is not a CameraConfiguration.
    /// </summary>
    public class CameraConfigurationListConverter : JsonConverter<List<ICameraConfiguration>>
    {
        public override List<ICameraConfiguration>? Read(
            ref Utf8JsonReader reader,
            Type typeToConvert,
            JsonSerializerOptions options)
        {
            var configs = JsonSerializer.Deserialize<List<CameraConfiguration>>(ref reader, options);
            return configs?.Cast<ICameraConfiguration>().ToList();
        }

        public override void Write(
            Utf8JsonWriter writer,
            List<ICameraConfiguration> value,
            JsonSerializerOptions options)
        {
            var list = value
                .Cast<CameraConfiguration>()
                .ToList();

            JsonSerializer.Serialize(writer, list, options);
        }
    }

    /// <summary>
    /// Covers single ICameraConfiguration values the same way, by deserializing the concrete class.
    /// </summary>
    public class CameraConfigurationConverter : JsonConverter<ICameraConfiguration>
    {
        public override ICameraConfiguration? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            return JsonSerializer.Deserialize<CameraConfiguration>(ref reader, options);
        }

        public override void Write(Utf8JsonWriter writer, ICameraConfiguration value, JsonSerializerOptions options)
        {
            JsonSerializer.Serialize(writer, (CameraConfiguration)value, options);
        }
    }

    /// <summary>
    /// Writes straight into the CameraConfiguration held in the state list, so each change is
    /// visible at once and is persisted with the next write from Set.
    /// </summary>
    private class CameraConfigurationChanger : ICameraConfigurationChanger
    {
        private readonly CameraConfiguration _camera;

        public CameraConfigurationChanger(CameraConfiguration camera)
        {
            _camera = camera;
        }

        public void SetPositioningEnabled(bool enabled)
        {
            _camera.PositioningEnabled = enabled;
        }

        public void SetOffset(Vector3 offset)
        {
            _camera.Offset = offset;
        }

        public void SetRotation(Quaternion rotation)
        {
            _camera.Rotation = rotation;
        }

        public void SetOrientation(CameraSetupInput.CameraOrientation orientation)
        {
            _camera.Orientation = orientation;
        }

        public void SetSkew(Quaternion skew)
        {
            _camera.Skew = skew;
        }

        /// <summary>
        /// Keeps the caller's array itself, so later changes to that array show up in the state.
        /// </summary>
        public void SetForkRoi(Vector2[] forkRoi)
        {
            _camera.ForkRoi = forkRoi;
        }

        public void SetForkHeight(float? forkHeight)
        {
            _camera.ForkHeight = forkHeight;
        }

        public void SetMaxForkDistance(float? maxForkDistance)
        {
            _camera.MaxForkDistance = maxForkDistance;
        }

        public void SetMinForkDistance(float? minForkDistance)
        {
            _camera.MinForkDistance = minForkDistance;
        }
    }

    /// <summary>
    /// Edits the RegistrationState held in the state in place, in the same way as the camera
    /// changer.
    /// </summary>
    private class RegistrationStateChanger : IRegistrationStateChanger
    {
        private readonly RegistrationState _state;

        public RegistrationStateChanger(RegistrationState state)
        {
            _state = state;
        }

        public void SetHeight(decimal height)
        {
            _state.Height = height;
        }

        public void SetLength(decimal length)
        {
            _state.Length = length;
        }

        public void SetName(string? name)
        {
            _state.Name = name;
        }

        public void SetVehicleTypeId(Guid vehicleTypeId)
        {
            _state.VehicleTypeId = vehicleTypeId;
        }

        public void SetWidth(decimal width)
        {
            _state.Width = width;
        }
    }
}
