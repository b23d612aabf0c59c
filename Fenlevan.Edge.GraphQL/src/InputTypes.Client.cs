/*
 * Input records for the vehicle registration and telemetry operations, where every property keeps
 * its value in one private field and a matching flag in another. The init accessor of each
 * property raises its flag, and the flag is read back only through the explicit IsXxxSet members
 * of the matching State interface, so a caller holding that interface can tell a property left out
 * of the initializer from one set to its default. The records nest: RegisterVehicleInput holds a
 * list of VehicleCameraInput, and both the camera and the telemetry record hold Vector3Input and
 * QuaternionInput values. Equality and hashing use only the property values, never the set flags.
 */
#nullable enable

namespace Fenlevan.Edge.GraphQL
{
    /// <summary>
    /// Three double components with value equality; the flag fields let a reader tell a component
    /// that was never given from one given as 0.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("StrawberryShake", "15.1.4.0")]
    public record Vector3Input
        : global::Fenlevan.Edge.GraphQL.State.IVector3InputInfo
        , global::System.IEquatable<Vector3Input>
    {
        /// <summary>
        /// Each value field pairs with the flag below it; only the X init accessor writes either of
        /// them.
        /// </summary>
        private double _value_x;
        /// <summary>
        /// Stays false when X is left out of the object initializer, even though X then reads 0.
        /// </summary>
        private bool _set_x;
        private double _value_y;
        private bool _set_y;
        private double _value_z;
        private bool _set_z;

        /// <summary>
        /// Returns this exact type, which keeps the record's equality in line with the GetType
        /// check in Equals below.
        /// </summary>
        protected virtual global::System.Type EqualityContract => typeof(global::Fenlevan.Edge.GraphQL.Vector3Input);

        public virtual bool Equals(global::Fenlevan.Edge.GraphQL.Vector3Input? other)
        {
            // Comparing runtime types means an instance of a derived record never equals a plain
            // Vector3Input, even when X, Y and Z match.
            if (other is null || other.GetType() != GetType())
            {
                return false;
            }

            // Flags take no part here: new Vector3Input() and new Vector3Input { X = 0, Y = 0, Z =
            // 0 } are equal, although only the second reports its components as set.
            return global::StrawberryShake.Internal.ComparisonHelper.Equals(X, other.X)
                && global::StrawberryShake.Internal.ComparisonHelper.Equals(Y, other.Y)
                && global::StrawberryShake.Internal.ComparisonHelper.Equals(Z, other.Z);
        }

        public override int GetHashCode()
        {
            // Unchecked lets the products with 397 wrap around instead of throwing when the
            // project compiles with overflow checking.
            unchecked
            {
                // Starts from the seed 5, scales each component hash by 397 and XOR-folds it in;
                // equal records always reach the same value because the same three values feed the
                // same steps.
                int hash = 5;
                hash ^= 397 * X.GetHashCode();
                hash ^= 397 * Y.GetHashCode();
                hash ^= 397 * Z.GetHashCode();
                return hash;
            }
        }

        /// <summary>
        /// A with-expression copies both fields of every component, so v with { Y = 1 } keeps
        /// whatever X flag v had and raises only the Y flag.
        /// </summary>
        public double X { get => _value_x; init { _set_x = true; _value_x = value; } }
        /// <summary>
        /// Explicit interface member: it is reachable only through IVector3InputInfo, not from a
        /// Vector3Input variable.
        /// </summary>
        bool global::Fenlevan.Edge.GraphQL.State.IVector3InputInfo.IsXSet => _set_x;

        public double Y { get => _value_y; init { _set_y = true; _value_y = value; } }
        bool global::Fenlevan.Edge.GraphQL.State.IVector3InputInfo.IsYSet => _set_y;

        public double Z { get => _value_z; init { _set_z = true; _value_z = value; } }
        bool global::Fenlevan.Edge.GraphQL.State.IVector3InputInfo.IsZSet => _set_z;

        /// <summary>
        /// All flags start false; values and flags arrive only through object initializers or
        /// with-expressions.
        /// </summary>
        public Vector3Input()
        {
        }
    }

    /// <summary>
    /// Camera description sent inside RegisterVehicleInput, pairing identity strings with a
    /// mounting pose made of an offset vector and two quaternions.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("StrawberryShake", "15.1.4.0")]
    public record VehicleCameraInput
        : global::Fenlevan.Edge.GraphQL.State.IVehicleCameraInputInfo
        , global::System.IEquatable<VehicleCameraInput>
    {
        /// <summary>
        /// The default! initialiser only quiets nullable warnings; SerialNumber reads null until an
        /// initializer sets it.
        /// </summary>
        private string _value_serialNumber = default!;
        private bool _set_serialNumber;
        private string _value_model = default!;
        private bool _set_model;
        /// <summary>
        /// Manufacturer is the only nullable string here, so it alone may be set explicitly to
        /// null.
        /// </summary>
        private string? _value_manufacturer;
        private bool _set_manufacturer;
        /// <summary>
        /// A bool reads false both when unset and when set to false; only the flag below tells the
        /// two apart.
        /// </summary>
        private bool _value_positioning;
        private bool _set_positioning;
        /// <summary>
        /// Offset, Rotation and Skew hold nested input records and, like SerialNumber, read null
        /// until set.
        /// </summary>
        private global::Fenlevan.Edge.GraphQL.Vector3Input _value_offset = default!;
        private bool _set_offset;
        private global::Fenlevan.Edge.GraphQL.QuaternionInput _value_rotation = default!;
        private bool _set_rotation;
        private global::Fenlevan.Edge.GraphQL.QuaternionInput _value_skew = default!;
        private bool _set_skew;

        protected virtual global::System.Type EqualityContract => typeof(global::Fenlevan.Edge.GraphQL.VehicleCameraInput);

        public virtual bool Equals(global::Fenlevan.Edge.GraphQL.VehicleCameraInput? other)
        {
            // Same runtime type rule as Vector3Input, so a derived camera record is never equal to
            // a base one.
            if (other is null || other.GetType() != GetType())
            {
                return false;
            }

            // SerialNumber and Model are called on directly and must be non-null on this instance;
            // Manufacturer and the three nested records go through object.Equals, which accepts
            // null on either side and otherwise uses their own value equality.
            return SerialNumber.Equals(other.SerialNumber)
                && Model.Equals(other.Model)
                && object.Equals(Manufacturer, other.Manufacturer)
                && global::StrawberryShake.Internal.ComparisonHelper.Equals(Positioning, other.Positioning)
                && object.Equals(Offset, other.Offset)
                && object.Equals(Rotation, other.Rotation)
                && object.Equals(Skew, other.Skew);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                int hash = 5;
                // Folds seven hashes into the seed; SerialNumber, Model, Offset, Rotation and Skew
                // are dereferenced and must be set, while a null Manufacturer adds 397 * 0, which
                // leaves the hash unchanged.
                hash ^= 397 * SerialNumber.GetHashCode();
                hash ^= 397 * Model.GetHashCode();
                hash ^= 397 * (Manufacturer?.GetHashCode() ?? 0);
                hash ^= 397 * Positioning.GetHashCode();
                hash ^= 397 * Offset.GetHashCode();
                hash ^= 397 * Rotation.GetHashCode();
                hash ^= 397 * Skew.GetHashCode();
                return hash;
            }
        }

        /// <summary>
        /// Setting the property to null still raises its flag, so the flag records that a value was
        /// assigned, not that it is non-null.
        /// </summary>
        public string SerialNumber { get => _value_serialNumber; init { _set_serialNumber = true; _value_serialNumber = value; } }
        bool global::Fenlevan.Edge.GraphQL.State.IVehicleCameraInputInfo.IsSerialNumberSet => _set_serialNumber;

        public string Model { get => _value_model; init { _set_model = true; _value_model = value; } }
        bool global::Fenlevan.Edge.GraphQL.State.IVehicleCameraInputInfo.IsModelSet => _set_model;

        public string? Manufacturer { get => _value_manufacturer; init { _set_manufacturer = true; _value_manufacturer = value; } }
        bool global::Fenlevan.Edge.GraphQL.State.IVehicleCameraInputInfo.IsManufacturerSet => _set_manufacturer;

        public bool Positioning { get => _value_positioning; init { _set_positioning = true; _value_positioning = value; } }
        bool global::Fenlevan.Edge.GraphQL.State.IVehicleCameraInputInfo.IsPositioningSet => _set_positioning;

        /// <summary>
        /// The nested Vector3Input keeps its own set flags, so the components inside Offset are
        /// tracked apart from whether Offset itself was set.
        /// </summary>
        public global::Fenlevan.Edge.GraphQL.Vector3Input Offset { get => _value_offset; init { _set_offset = true; _value_offset = value; } }
        bool global::Fenlevan.Edge.GraphQL.State.IVehicleCameraInputInfo.IsOffsetSet => _set_offset;

        public global::Fenlevan.Edge.GraphQL.QuaternionInput Rotation { get => _value_rotation; init { _set_rotation = true; _value_rotation = value; } }
        bool global::Fenlevan.Edge.GraphQL.State.IVehicleCameraInputInfo.IsRotationSet => _set_rotation;

        public global::Fenlevan.Edge.GraphQL.QuaternionInput Skew { get => _value_skew; init { _set_skew = true; _value_skew = value; } }
        bool global::Fenlevan.Edge.GraphQL.State.IVehicleCameraInputInfo.IsSkewSet => _set_skew;

        /// <summary>
        /// Every required member starts unset; nothing here checks that an initializer supplied
        /// them.
        /// </summary>
        public VehicleCameraInput()
        {
        }
    }

    /// <summary>
    /// Registration request carrying the vehicle's names, optional site, type, three decimal
    /// dimensions and the list of its cameras.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("StrawberryShake", "15.1.4.0")]
    public record RegisterVehicleInput
        : global::Fenlevan.Edge.GraphQL.State.IRegisterVehicleInputInfo
        , global::System.IEquatable<RegisterVehicleInput>
    {
        private string _value_name = default!;
        private bool _set_name;
        private string _value_hostname = default!;
        private bool _set_hostname;
        /// <summary>
        /// Nullable Guid with a flag gives three states: not given, given as null, or given a Guid.
        /// </summary>
        private global::System.Guid? _value_siteId;
        private bool _set_siteId;
        private global::System.Guid _value_vehicleTypeId;
        private bool _set_vehicleTypeId;
        private decimal _value_length;
        private bool _set_length;
        private decimal _value_width;
        private bool _set_width;
        private decimal _value_height;
        private bool _set_height;
        /// <summary>
        /// The camera list reads null until set and has to be non-null before Equals or GetHashCode
        /// runs.
        /// </summary>
        private global::System.Collections.Generic.IReadOnlyList<global::Fenlevan.Edge.GraphQL.VehicleCameraInput> _value_cameras = default!;
        private bool _set_cameras;

        protected virtual global::System.Type EqualityContract => typeof(global::Fenlevan.Edge.GraphQL.RegisterVehicleInput);

        public virtual bool Equals(global::Fenlevan.Edge.GraphQL.RegisterVehicleInput? other)
        {
            // A derived record instance never compares equal to a base RegisterVehicleInput.
            if (other is null || other.GetType() != GetType())
            {
                return false;
            }

            // Name and Hostname are called on directly and must be set; Cameras is compared
            // element by element with SequenceEqual, so two inputs holding separate lists of equal
            // cameras in the same order are equal.
            return Name.Equals(other.Name)
                && Hostname.Equals(other.Hostname)
                && global::StrawberryShake.Internal.ComparisonHelper.Equals(SiteId, other.SiteId)
                && global::StrawberryShake.Internal.ComparisonHelper.Equals(VehicleTypeId, other.VehicleTypeId)
                && global::StrawberryShake.Internal.ComparisonHelper.Equals(Length, other.Length)
                && global::StrawberryShake.Internal.ComparisonHelper.Equals(Width, other.Width)
                && global::StrawberryShake.Internal.ComparisonHelper.Equals(Height, other.Height)
                && global::StrawberryShake.Internal.ComparisonHelper.SequenceEqual(Cameras, other.Cameras);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Scalar hashes are folded first, then one per camera; a null SiteId adds nothing.
                int hash = 5;
                hash ^= 397 * Name.GetHashCode();
                hash ^= 397 * Hostname.GetHashCode();
                hash ^= 397 * (SiteId?.GetHashCode() ?? 0);
                hash ^= 397 * VehicleTypeId.GetHashCode();
                hash ^= 397 * Length.GetHashCode();
                hash ^= 397 * Width.GetHashCode();
                hash ^= 397 * Height.GetHashCode();
                // XOR does not depend on order, so lists holding the same cameras in a different
                // order hash alike; that stays consistent because equal records, which
                // SequenceEqual requires to match in order, still get equal hashes.
                foreach (var element in Cameras)
                {
                    hash ^= 397 * element.GetHashCode();
                }
                return hash;
            }
        }

        public string Name { get => _value_name; init { _set_name = true; _value_name = value; } }
        bool global::Fenlevan.Edge.GraphQL.State.IRegisterVehicleInputInfo.IsNameSet => _set_name;

        public string Hostname { get => _value_hostname; init { _set_hostname = true; _value_hostname = value; } }
        bool global::Fenlevan.Edge.GraphQL.State.IRegisterVehicleInputInfo.IsHostnameSet => _set_hostname;

        /// <summary>
        /// Assigning null here raises the flag, unlike leaving SiteId out of the initializer.
        /// </summary>
        public global::System.Guid? SiteId { get => _value_siteId; init { _set_siteId = true; _value_siteId = value; } }
        bool global::Fenlevan.Edge.GraphQL.State.IRegisterVehicleInputInfo.IsSiteIdSet => _set_siteId;

        public global::System.Guid VehicleTypeId { get => _value_vehicleTypeId; init { _set_vehicleTypeId = true; _value_vehicleTypeId = value; } }
        bool global::Fenlevan.Edge.GraphQL.State.IRegisterVehicleInputInfo.IsVehicleTypeIdSet => _set_vehicleTypeId;

        /// <summary>
        /// Length, Width and Height are decimals whose unset and zero states read the same; their
        /// flags separate them.
        /// </summary>
        public decimal Length { get => _value_length; init { _set_length = true; _value_length = value; } }
        bool global::Fenlevan.Edge.GraphQL.State.IRegisterVehicleInputInfo.IsLengthSet => _set_length;

        public decimal Width { get => _value_width; init { _set_width = true; _value_width = value; } }
        bool global::Fenlevan.Edge.GraphQL.State.IRegisterVehicleInputInfo.IsWidthSet => _set_width;

        public decimal Height { get => _value_height; init { _set_height = true; _value_height = value; } }
        bool global::Fenlevan.Edge.GraphQL.State.IRegisterVehicleInputInfo.IsHeightSet => _set_height;

        /// <summary>
        /// The list is stored as given, so changes made to it later through another reference show
        /// up in Equals and GetHashCode.
        /// </summary>
        public global::System.Collections.Generic.IReadOnlyList<global::Fenlevan.Edge.GraphQL.VehicleCameraInput> Cameras { get => _value_cameras; init { _set_cameras = true; _value_cameras = value; } }
        bool global::Fenlevan.Edge.GraphQL.State.IRegisterVehicleInputInfo.IsCamerasSet => _set_cameras;

        /// <summary>
        /// Required members such as Name and VehicleTypeId still read their defaults until an
        /// initializer sets them.
        /// </summary>
        public RegisterVehicleInput()
        {
        }
    }

    /// <summary>
    /// One telemetry sample: Id, Timestamp and the two bools are plain values, and every other
    /// member is nullable, so any of them can be left out or sent as null.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("StrawberryShake", "15.1.4.0")]
    public record VehicleTelemetryInput
        : global::Fenlevan.Edge.GraphQL.State.IVehicleTelemetryInputInfo
        , global::System.IEquatable<VehicleTelemetryInput>
    {
        /// <summary>
        /// Id and Timestamp are value types, so an unset Id reads Guid.Empty and an unset Timestamp
        /// reads default(DateTime); only their flags show whether they were given.
        /// </summary>
        private global::System.Guid _value_id;
        private bool _set_id;
        private global::System.DateTime _value_timestamp;
        private bool _set_timestamp;
        private string? _value_driverUserName;
        private bool _set_driverUserName;
        /// <summary>
        /// Pose parts are nullable nested records, so a sample can carry no position at all, or
        /// only a translation.
        /// </summary>
        private global::Fenlevan.Edge.GraphQL.Vector3Input? _value_positionTranslation;
        private bool _set_positionTranslation;
        private global::Fenlevan.Edge.GraphQL.QuaternionInput? _value_positionRotation;
        private bool _set_positionRotation;
        private bool _value_localized;
        private bool _set_localized;
        private bool _value_hasLoad;
        private bool _set_hasLoad;
        private string? _value_assetId;
        private bool _set_assetId;
        private double? _value_ambientAirPressure;
        private bool _set_ambientAirPressure;
        private global::Fenlevan.Edge.GraphQL.Vector3Input? _value_magneticField;
        private bool _set_magneticField;
        private double? _value_magneticHeading;
        private bool _set_magneticHeading;
        private double? _value_magneticHeadingAccuracy;
        private bool _set_magneticHeadingAccuracy;
        /// <summary>
        /// Enum members are nullable as well, giving each of them a not-given, null and valued
        /// state through its flag.
        /// </summary>
        private global::Fenlevan.Edge.GraphQL.VehicleHeadingState? _value_headingState;
        private bool _set_headingState;
        private double? _value_temperature;
        private bool _set_temperature;
        private global::Fenlevan.Edge.GraphQL.Vector3Input? _value_angularVelocity;
        private bool _set_angularVelocity;
        private global::Fenlevan.Edge.GraphQL.Vector3Input? _value_linearAcceleration;
        private bool _set_linearAcceleration;
        private global::Fenlevan.Edge.GraphQL.VehicleMotionState? _value_motionState;
        private bool _set_motionState;
        /// <summary>
        /// Odometer is a nullable long, following the same three-state pattern as the nullable
        /// doubles above.
        /// </summary>
        private long? _value_odometer;
        private bool _set_odometer;

        protected virtual global::System.Type EqualityContract => typeof(global::Fenlevan.Edge.GraphQL.VehicleTelemetryInput);

        public virtual bool Equals(global::Fenlevan.Edge.GraphQL.VehicleTelemetryInput? other)
        {
            // As in the other records, a derived runtime type makes Equals return false before any
            // field is compared.
            if (other is null || other.GetType() != GetType())
            {
                return false;
            }

            // No member is dereferenced here: nullable value types go through ComparisonHelper,
            // and strings and nested records through object.Equals, so two samples with the same
            // fields null on both sides compare equal.
            return global::StrawberryShake.Internal.ComparisonHelper.Equals(Id, other.Id)
                && global::StrawberryShake.Internal.ComparisonHelper.Equals(Timestamp, other.Timestamp)
                && object.Equals(DriverUserName, other.DriverUserName)
                && object.Equals(PositionTranslation, other.PositionTranslation)
                && object.Equals(PositionRotation, other.PositionRotation)
                && global::StrawberryShake.Internal.ComparisonHelper.Equals(Localized, other.Localized)
                && global::StrawberryShake.Internal.ComparisonHelper.Equals(HasLoad, other.HasLoad)
                && object.Equals(AssetId, other.AssetId)
                && global::StrawberryShake.Internal.ComparisonHelper.Equals(AmbientAirPressure, other.AmbientAirPressure)
                && object.Equals(MagneticField, other.MagneticField)
                && global::StrawberryShake.Internal.ComparisonHelper.Equals(MagneticHeading, other.MagneticHeading)
                && global::StrawberryShake.Internal.ComparisonHelper.Equals(MagneticHeadingAccuracy, other.MagneticHeadingAccuracy)
                && global::StrawberryShake.Internal.ComparisonHelper.Equals(HeadingState, other.HeadingState)
                && global::StrawberryShake.Internal.ComparisonHelper.Equals(Temperature, other.Temperature)
                && object.Equals(AngularVelocity, other.AngularVelocity)
                && object.Equals(LinearAcceleration, other.LinearAcceleration)
                && global::StrawberryShake.Internal.ComparisonHelper.Equals(MotionState, other.MotionState)
                && global::StrawberryShake.Internal.ComparisonHelper.Equals(Odometer, other.Odometer);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Every nullable member adds 397 * 0 when null, so a field left out and one set to
                // null hash alike, just as they compare equal.
                int hash = 5;
                hash ^= 397 * Id.GetHashCode();
                hash ^= 397 * Timestamp.GetHashCode();
                hash ^= 397 * (DriverUserName?.GetHashCode() ?? 0);
                hash ^= 397 * (PositionTranslation?.GetHashCode() ?? 0);
                hash ^= 397 * (PositionRotation?.GetHashCode() ?? 0);
                // Localized and HasLoad hash as bools, so false and unset give the same
                // contribution.
                hash ^= 397 * Localized.GetHashCode();
                hash ^= 397 * HasLoad.GetHashCode();
                hash ^= 397 * (AssetId?.GetHashCode() ?? 0);
                hash ^= 397 * (AmbientAirPressure?.GetHashCode() ?? 0);
                hash ^= 397 * (MagneticField?.GetHashCode() ?? 0);
                hash ^= 397 * (MagneticHeading?.GetHashCode() ?? 0);
                hash ^= 397 * (MagneticHeadingAccuracy?.GetHashCode() ?? 0);
                hash ^= 397 * (HeadingState?.GetHashCode() ?? 0);
                hash ^= 397 * (Temperature?.GetHashCode() ?? 0);
                hash ^= 397 * (AngularVelocity?.GetHashCode() ?? 0);
                hash ^= 397 * (LinearAcceleration?.GetHashCode() ?? 0);
                hash ^= 397 * (MotionState?.GetHashCode() ?? 0);
                hash ^= 397 * (Odometer?.GetHashCode() ?? 0);
                return hash;
            }
        }

        /// <summary>
        /// The Guid itself goes into equality and hashing; the flag only reports whether it was
        /// assigned.
        /// </summary>
        public global::System.Guid Id { get => _value_id; init { _set_id = true; _value_id = value; } }
        bool global::Fenlevan.Edge.GraphQL.State.IVehicleTelemetryInputInfo.IsIdSet => _set_id;

        public global::System.DateTime Timestamp { get => _value_timestamp; init { _set_timestamp = true; _value_timestamp = value; } }
        bool global::Fenlevan.Edge.GraphQL.State.IVehicleTelemetryInputInfo.IsTimestampSet => _set_timestamp;

        public string? DriverUserName { get => _value_driverUserName; init { _set_driverUserName = true; _value_driverUserName = value; } }
        bool global::Fenlevan.Edge.GraphQL.State.IVehicleTelemetryInputInfo.IsDriverUserNameSet => _set_driverUserName;

        /// <summary>
        /// Assigning a Vector3Input here raises this record's flag, while the vector keeps its own
        /// component flags.
        /// </summary>
        public global::Fenlevan.Edge.GraphQL.Vector3Input? PositionTranslation { get => _value_positionTranslation; init { _set_positionTranslation = true; _value_positionTranslation = value; } }
        bool global::Fenlevan.Edge.GraphQL.State.IVehicleTelemetryInputInfo.IsPositionTranslationSet => _set_positionTranslation;

        public global::Fenlevan.Edge.GraphQL.QuaternionInput? PositionRotation { get => _value_positionRotation; init { _set_positionRotation = true; _value_positionRotation = value; } }
        bool global::Fenlevan.Edge.GraphQL.State.IVehicleTelemetryInputInfo.IsPositionRotationSet => _set_positionRotation;

        /// <summary>
        /// Unset and false read the same for Localized and HasLoad, so only these flags tell a
        /// reader the value was given.
        /// </summary>
        public bool Localized { get => _value_localized; init { _set_localized = true; _value_localized = value; } }
        bool global::Fenlevan.Edge.GraphQL.State.IVehicleTelemetryInputInfo.IsLocalizedSet => _set_localized;

        public bool HasLoad { get => _value_hasLoad; init { _set_hasLoad = true; _value_hasLoad = value; } }
        bool global::Fenlevan.Edge.GraphQL.State.IVehicleTelemetryInputInfo.IsHasLoadSet => _set_hasLoad;

        public string? AssetId { get => _value_assetId; init { _set_assetId = true; _value_assetId = value; } }
        bool global::Fenlevan.Edge.GraphQL.State.IVehicleTelemetryInputInfo.IsAssetIdSet => _set_assetId;

        public double? AmbientAirPressure { get => _value_ambientAirPressure; init { _set_ambientAirPressure = true; _value_ambientAirPressure = value; } }
        bool global::Fenlevan.Edge.GraphQL.State.IVehicleTelemetryInputInfo.IsAmbientAirPressureSet => _set_ambientAirPressure;

        public global::Fenlevan.Edge.GraphQL.Vector3Input? MagneticField { get => _value_magneticField; init { _set_magneticField = true; _value_magneticField = value; } }
        bool global::Fenlevan.Edge.GraphQL.State.IVehicleTelemetryInputInfo.IsMagneticFieldSet => _set_magneticField;

        public double? MagneticHeading { get => _value_magneticHeading; init { _set_magneticHeading = true; _value_magneticHeading = value; } }
        bool global::Fenlevan.Edge.GraphQL.State.IVehicleTelemetryInputInfo.IsMagneticHeadingSet => _set_magneticHeading;

        public double? MagneticHeadingAccuracy { get => _value_magneticHeadingAccuracy; init { _set_magneticHeadingAccuracy = true; _value_magneticHeadingAccuracy = value; } }
        bool global::Fenlevan.Edge.GraphQL.State.IVehicleTelemetryInputInfo.IsMagneticHeadingAccuracySet => _set_magneticHeadingAccuracy;

        /// <summary>
        /// A null HeadingState assigned in an initializer still raises the flag below.
        /// </summary>
        public global::Fenlevan.Edge.GraphQL.VehicleHeadingState? HeadingState { get => _value_headingState; init { _set_headingState = true; _value_headingState = value; } }
        bool global::Fenlevan.Edge.GraphQL.State.IVehicleTelemetryInputInfo.IsHeadingStateSet => _set_headingState;

        public double? Temperature { get => _value_temperature; init { _set_temperature = true; _value_temperature = value; } }
        bool global::Fenlevan.Edge.GraphQL.State.IVehicleTelemetryInputInfo.IsTemperatureSet => _set_temperature;

        public global::Fenlevan.Edge.GraphQL.Vector3Input? AngularVelocity { get => _value_angularVelocity; init { _set_angularVelocity = true; _value_angularVelocity = value; } }
        bool global::Fenlevan.Edge.GraphQL.State.IVehicleTelemetryInputInfo.IsAngularVelocitySet => _set_angularVelocity;

        public global::Fenlevan.Edge.GraphQL.Vector3Input? LinearAcceleration { get => _value_linearAcceleration; init { _set_linearAcceleration = true; _value_linearAcceleration = value; } }
        bool global::Fenlevan.Edge.GraphQL.State.IVehicleTelemetryInputInfo.IsLinearAccelerationSet => _set_linearAcceleration;

        public global::Fenlevan.Edge.GraphQL.VehicleMotionState? MotionState { get => _value_motionState; init { _set_motionState = true; _value_motionState = value; } }
        bool global::Fenlevan.Edge.GraphQL.State.IVehicleTelemetryInputInfo.IsMotionStateSet => _set_motionState;

        /// <summary>
        /// Null and unset both read null here; the flag below is the only difference between them.
        /// </summary>
        public long? Odometer { get => _value_odometer; init { _set_odometer = true; _value_odometer = value; } }
        bool global::Fenlevan.Edge.GraphQL.State.IVehicleTelemetryInputInfo.IsOdometerSet => _set_odometer;

        /// <summary>
        /// All eighteen flags start false, so a sample built with only Id and Timestamp reports
        /// every other member as not set.
        /// </summary>
        public VehicleTelemetryInput()
        {
        }
    }
}
