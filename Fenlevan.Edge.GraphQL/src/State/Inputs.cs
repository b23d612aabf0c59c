#if false // the same three interfaces are declared in State/Fenlevan.Edge.GraphQL.Data.cs
namespace Fenlevan.Edge.GraphQL.State
{
    /// <summary>
    /// Reports, for each field of SaveVoxelMapFeaturesInput, whether its init accessor ran,
    /// independent of the value held.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("StrawberryShake", "15.1.4.0")]
    public interface ISaveVoxelMapFeaturesInputInfo
    {
        bool IsSiteIdSet { get; }

        bool IsVoxelMapIdSet { get; }

        bool IsFeaturesSet { get; }
    }

    /// <summary>
    /// Reports, for each field of FeatureInput, whether its init accessor ran, independent of the
    /// value held.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("StrawberryShake", "15.1.4.0")]
    public interface IFeatureInputInfo
    {
        bool IsXSet { get; }

        bool IsYSet { get; }

        bool IsZSet { get; }

        bool IsObserverHeadingSet { get; }

        bool IsScoreSet { get; }

        bool IsDescriptorSet { get; }

        bool IsLastObservedSet { get; }
    }

    /// <summary>
    /// Reports, for each field of UpdateVehicleInput, whether its init accessor ran, independent of
    /// the value held.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("StrawberryShake", "15.1.4.0")]
    public interface IUpdateVehicleInputInfo
    {
        bool IsIdSet { get; }

        bool IsNameSet { get; }

        bool IsHostnameSet { get; }

        bool IsSiteIdSet { get; }

        bool IsVehicleTypeIdSet { get; }

        bool IsLengthSet { get; }

        bool IsWidthSet { get; }

        bool IsHeightSet { get; }

        bool IsCamerasSet { get; }
    }
}
#endif

namespace Fenlevan.Edge.GraphQL
{
    /// <summary>
    /// Every property is init-only. After construction, values and set flags change only by
    /// creating a copy with `with`.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("StrawberryShake", "15.1.4.0")]
    public record SaveVoxelMapFeaturesInput
        : global::Fenlevan.Edge.GraphQL.State.ISaveVoxelMapFeaturesInputInfo
        , global::System.IEquatable<SaveVoxelMapFeaturesInput>
    {
        private global::System.Guid _value_siteId;

        private bool _set_siteId;

        private int _value_voxelMapId;

        private bool _set_voxelMapId;

        private global::System.Collections.Generic.IReadOnlyList<global::Fenlevan.Edge.GraphQL.FeatureInput> _value_features;

        private bool _set_features;

        protected virtual global::System.Type EqualityContract => typeof(global::Fenlevan.Edge.GraphQL.SaveVoxelMapFeaturesInput);

        public virtual bool Equals(global::Fenlevan.Edge.GraphQL.SaveVoxelMapFeaturesInput? other)
        {
            if (other is null)

            {

                return false;

            }

            if (global::System.Object.ReferenceEquals(this, other))

            {

                return true;

            }

            // Exact runtime types must match, so a derived record never equals a base instance
            // even when every field agrees.
            if (other.GetType() != GetType())

            {

                return false;

            }

            // Only values are compared, never the set flags. An instance whose VoxelMapId was
            // never set equals one where it was set to 0, although ISaveVoxelMapFeaturesInputInfo
            // reports the two differently.
            return
                global::StrawberryShake.Internal.ComparisonHelper.Equals
                (

                    SiteId,

                    other.SiteId
                )
                && global::StrawberryShake.Internal.ComparisonHelper.Equals
                (

                    VoxelMapId,

                    other.VoxelMapId
                )
                && global::StrawberryShake.Internal.ComparisonHelper.SequenceEqual(Features, other.Features);
        }

        public override int GetHashCode()
        {
            unchecked

            {

                int hash = 5;

                // The unchecked block lets 397 times a hash wrap on overflow instead of throwing.
                hash ^= 397 * SiteId.GetHashCode();
                hash ^= 397 * VoxelMapId.GetHashCode();


                // Features must be non-null here, because a foreach over a list that was never set
                // throws. Each element is XORed in, so reordering the list leaves the hash
                // unchanged and two equal elements cancel: [a, a] hashes like an empty list.
                // Equals still compares the lists in order.
                foreach (var element in Features)

                {

                    hash ^= 397 * element.GetHashCode();

                }

                return hash;

            }
        }

        public global::System.Guid SiteId
        {
            get
            {
                return _value_siteId;
            }
            init
            {
                // Each init marks the field as set before storing the value, so a field assigned
                // its default, such as 0, can be told apart from one left out. Nothing ever clears
                // the flag once it is true.
                _set_siteId = true;
                _value_siteId = value;
            }
        }

        /// <summary>
        /// This is implemented explicitly, so the flag is reachable only through a cast to
        /// ISaveVoxelMapFeaturesInputInfo.
        /// </summary>
        bool global::Fenlevan.Edge.GraphQL.State.ISaveVoxelMapFeaturesInputInfo.IsSiteIdSet
        {
            get
            {
                return _set_siteId;
            }
        }

        public int VoxelMapId
        {
            get
            {
                return _value_voxelMapId;
            }
            init
            {
                _set_voxelMapId = true;
                _value_voxelMapId = value;
            }
        }

        bool global::Fenlevan.Edge.GraphQL.State.ISaveVoxelMapFeaturesInputInfo.IsVoxelMapIdSet
        {
            get
            {
                return _set_voxelMapId;
            }
        }

        public global::System.Collections.Generic.IReadOnlyList<global::Fenlevan.Edge.GraphQL.FeatureInput> Features
        {
            get
            {
                return _value_features;
            }
            init
            {
                _set_features = true;
                _value_features = value;
            }
        }

        bool global::Fenlevan.Edge.GraphQL.State.ISaveVoxelMapFeaturesInputInfo.IsFeaturesSet
        {
            get
            {
                return _set_features;
            }
        }

        public override string ToString()
        {
            var builder = new global::System.Text.StringBuilder();
            builder.Append("SaveVoxelMapFeaturesInput");
            builder.Append(" { ");
            // PrintMembers always returns true, so the text always ends with a space before the
            // closing brace, as in "SaveVoxelMapFeaturesInput { SiteId = …, VoxelMapId = 3,
            // Features = … }".
            if (PrintMembers(builder))
            {
                builder.Append(' ');
            }

            builder.Append('}');
            return builder.ToString();
        }

        protected virtual bool PrintMembers(global::System.Text.StringBuilder builder)
        {
            // If printing recurses too deeply, this throws InsufficientExecutionStackException
            // instead of overflowing the stack.
            global::System.Runtime.CompilerServices.RuntimeHelpers.EnsureSufficientExecutionStack();
            builder.Append("SiteId = ");
            builder.Append(SiteId.ToString());
            builder.Append(", VoxelMapId = ");
            builder.Append(VoxelMapId.ToString());
            builder.Append(", Features = ");
            // Append(object) writes whatever the list's own ToString returns and does not walk the
            // elements. A null list appends nothing.
            builder.Append(Features);
            return true;
        }

        /// <summary>
        /// This copy constructor backs `with` expressions and carries the set flags over. For
        /// example, `original with { VoxelMapId = 3 }` keeps the original's SiteId and Features
        /// state and marks VoxelMapId as set. The Features list reference is shared, not cloned.
        /// </summary>
        protected SaveVoxelMapFeaturesInput(global::Fenlevan.Edge.GraphQL.SaveVoxelMapFeaturesInput original)
        {
            _value_siteId = original._value_siteId;
            _set_siteId = original._set_siteId;
            _value_voxelMapId = original._value_voxelMapId;
            _set_voxelMapId = original._set_voxelMapId;
            _value_features = original._value_features;
            _set_features = original._set_features;
        }

        public SaveVoxelMapFeaturesInput()
        {
        }
    }

    /// <summary>
    /// Every property is init-only. After construction, values and set flags change only by
    /// creating a copy with `with`.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("StrawberryShake", "15.1.4.0")]
    public record FeatureInput
        : global::Fenlevan.Edge.GraphQL.State.IFeatureInputInfo
        , global::System.IEquatable<FeatureInput>
    {
        private decimal _value_x;

        private bool _set_x;

        private decimal _value_y;

        private bool _set_y;

        private decimal _value_z;

        private bool _set_z;

        private decimal _value_observerHeading;

        private bool _set_observerHeading;

        private decimal _value_score;

        private bool _set_score;

        private global::System.Collections.Generic.IReadOnlyList<double> _value_descriptor;

        private bool _set_descriptor;

        private global::System.DateTime _value_lastObserved;

        private bool _set_lastObserved;

        protected virtual global::System.Type EqualityContract => typeof(global::Fenlevan.Edge.GraphQL.FeatureInput);

        public virtual bool Equals(global::Fenlevan.Edge.GraphQL.FeatureInput? other)
        {
            if (other is null)

            {

                return false;

            }

            if (global::System.Object.ReferenceEquals(this, other))

            {

                return true;

            }

            if (other.GetType() != GetType())

            {

                return false;

            }

            return
                global::StrawberryShake.Internal.ComparisonHelper.Equals
                (

                    X,

                    other.X
                )
                && global::StrawberryShake.Internal.ComparisonHelper.Equals
                (

                    Y,

                    other.Y
                )
                && global::StrawberryShake.Internal.ComparisonHelper.Equals
                (

                    Z,

                    other.Z
                )
                && global::StrawberryShake.Internal.ComparisonHelper.Equals
                (

                    ObserverHeading,

                    other.ObserverHeading
                )
                && global::StrawberryShake.Internal.ComparisonHelper.Equals
                (

                    Score,

                    other.Score
                )
                && global::StrawberryShake.Internal.ComparisonHelper.SequenceEqual(Descriptor, other.Descriptor)
                && global::StrawberryShake.Internal.ComparisonHelper.Equals
                (

                    LastObserved,

                    other.LastObserved
                );
        }

        public override int GetHashCode()
        {
            unchecked

            {

                int hash = 5;

                // The terms combine by XOR, which ignores order, so X = 1, Y = 2 hashes the same
                // as X = 2, Y = 1; Equals still tells them apart. The unchecked block lets 397
                // times a hash wrap instead of throwing.
                hash ^= 397 * X.GetHashCode();
                hash ^= 397 * Y.GetHashCode();
                hash ^= 397 * Z.GetHashCode();
                hash ^= 397 * ObserverHeading.GetHashCode();
                hash ^= 397 * Score.GetHashCode();

                // Descriptor must be non-null, or hashing throws. Equal values cancel in pairs, so
                // [0.5, 0.5] hashes like an empty descriptor.
                foreach (var element in Descriptor)

                {

                    hash ^= 397 * element.GetHashCode();

                }

                hash ^= 397 * LastObserved.GetHashCode();

                return hash;

            }
        }

        public decimal X
        {
            get
            {
                return _value_x;
            }
            init
            {
                _set_x = true;
                _value_x = value;
            }
        }

        /// <summary>
        /// This is an explicit implementation, so the flag can be read only through
        /// IFeatureInputInfo.
        /// </summary>
        bool global::Fenlevan.Edge.GraphQL.State.IFeatureInputInfo.IsXSet
        {
            get
            {
                return _set_x;
            }
        }

        public decimal Y
        {
            get
            {
                return _value_y;
            }
            init
            {
                _set_y = true;
                _value_y = value;
            }
        }

        bool global::Fenlevan.Edge.GraphQL.State.IFeatureInputInfo.IsYSet
        {
            get
            {
                return _set_y;
            }
        }

        public decimal Z
        {
            get
            {
                return _value_z;
            }
            init
            {
                _set_z = true;
                _value_z = value;
            }
        }

        bool global::Fenlevan.Edge.GraphQL.State.IFeatureInputInfo.IsZSet
        {
            get
            {
                return _set_z;
            }
        }

        public decimal ObserverHeading
        {
            get
            {
                return _value_observerHeading;
            }
            init
            {
                _set_observerHeading = true;
                _value_observerHeading = value;
            }
        }

        bool global::Fenlevan.Edge.GraphQL.State.IFeatureInputInfo.IsObserverHeadingSet
        {
            get
            {
                return _set_observerHeading;
            }
        }

        public decimal Score
        {
            get
            {
                return _value_score;
            }
            init
            {
                _set_score = true;
                _value_score = value;
            }
        }

        bool global::Fenlevan.Edge.GraphQL.State.IFeatureInputInfo.IsScoreSet
        {
            get
            {
                return _set_score;
            }
        }

        public global::System.Collections.Generic.IReadOnlyList<double> Descriptor
        {
            get
            {
                return _value_descriptor;
            }
            init
            {
                _set_descriptor = true;
                _value_descriptor = value;
            }
        }

        bool global::Fenlevan.Edge.GraphQL.State.IFeatureInputInfo.IsDescriptorSet
        {
            get
            {
                return _set_descriptor;
            }
        }

        public global::System.DateTime LastObserved
        {
            get
            {
                return _value_lastObserved;
            }
            init
            {
                _set_lastObserved = true;
                _value_lastObserved = value;
            }
        }

        bool global::Fenlevan.Edge.GraphQL.State.IFeatureInputInfo.IsLastObservedSet
        {
            get
            {
                return _set_lastObserved;
            }
        }

        public override string ToString()
        {
            var builder = new global::System.Text.StringBuilder();
            builder.Append("FeatureInput");
            builder.Append(" { ");
            if (PrintMembers(builder))
            {
                builder.Append(' ');
            }

            builder.Append('}');
            return builder.ToString();
        }

        protected virtual bool PrintMembers(global::System.Text.StringBuilder builder)
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.EnsureSufficientExecutionStack();
            builder.Append("X = ");
            builder.Append(X.ToString());
            builder.Append(", Y = ");
            builder.Append(Y.ToString());
            builder.Append(", Z = ");
            builder.Append(Z.ToString());
            builder.Append(", ObserverHeading = ");
            builder.Append(ObserverHeading.ToString());
            builder.Append(", Score = ");
            builder.Append(Score.ToString());
            builder.Append(", Descriptor = ");
            // Append(object) writes the Descriptor list's own ToString result, not its numbers one
            // by one.
            builder.Append(Descriptor);
            builder.Append(", LastObserved = ");
            builder.Append(LastObserved.ToString());
            return true;
        }

        /// <summary>
        /// This copy constructor backs `with` expressions, and the set flags travel with their
        /// values. The Descriptor list reference is shared between the original and the copy.
        /// </summary>
        protected FeatureInput(global::Fenlevan.Edge.GraphQL.FeatureInput original)
        {
            _value_x = original._value_x;
            _set_x = original._set_x;
            _value_y = original._value_y;
            _set_y = original._set_y;
            _value_z = original._value_z;
            _set_z = original._set_z;
            _value_observerHeading = original._value_observerHeading;
            _set_observerHeading = original._set_observerHeading;
            _value_score = original._value_score;
            _set_score = original._set_score;
            _value_descriptor = original._value_descriptor;
            _set_descriptor = original._set_descriptor;
            _value_lastObserved = original._value_lastObserved;
            _set_lastObserved = original._set_lastObserved;
        }

        public FeatureInput()
        {
        }
    }

    /// <summary>
    /// Every property is init-only. After construction, values and set flags change only by
    /// creating a copy with `with`.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("StrawberryShake", "15.1.4.0")]
    public record UpdateVehicleInput
        : global::Fenlevan.Edge.GraphQL.State.IUpdateVehicleInputInfo
        , global::System.IEquatable<UpdateVehicleInput>
    {
        private global::System.Guid _value_id;

        private bool _set_id;

        private string _value_name;

        private bool _set_name;

        private string _value_hostname;

        private bool _set_hostname;

        /// <summary>
        /// SiteId is the only nullable field here, so with its flag it has three states: left out,
        /// set to null, or set to a value.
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

        private global::System.Collections.Generic.IReadOnlyList<global::Fenlevan.Edge.GraphQL.VehicleCameraInput> _value_cameras;

        private bool _set_cameras;

        protected virtual global::System.Type EqualityContract => typeof(global::Fenlevan.Edge.GraphQL.UpdateVehicleInput);

        public virtual bool Equals(global::Fenlevan.Edge.GraphQL.UpdateVehicleInput? other)
        {
            if (other is null)

            {

                return false;

            }

            if (global::System.Object.ReferenceEquals(this, other))

            {

                return true;

            }

            if (other.GetType() != GetType())

            {

                return false;

            }

            // Name and Hostname use the instance string.Equals, an ordinal, case-sensitive match.
            // It throws if this record's Name or Hostname is null, and returns false if only the
            // other record's value is null. Set flags are not compared.
            return
                global::StrawberryShake.Internal.ComparisonHelper.Equals
                (

                    Id,

                    other.Id
                )
                && Name.Equals(other.Name)
                && Hostname.Equals(other.Hostname)
                && global::StrawberryShake.Internal.ComparisonHelper.Equals
                (

                    SiteId,

                    other.SiteId
                )
                && global::StrawberryShake.Internal.ComparisonHelper.Equals
                (

                    VehicleTypeId,

                    other.VehicleTypeId
                )
                && global::StrawberryShake.Internal.ComparisonHelper.Equals
                (

                    Length,

                    other.Length
                )
                && global::StrawberryShake.Internal.ComparisonHelper.Equals
                (

                    Width,

                    other.Width
                )
                && global::StrawberryShake.Internal.ComparisonHelper.Equals
                (

                    Height,

                    other.Height
                )
                && global::StrawberryShake.Internal.ComparisonHelper.SequenceEqual(Cameras, other.Cameras);
        }

        public override int GetHashCode()
        {
            unchecked

            {

                int hash = 5;

                hash ^= 397 * Id.GetHashCode();
                // Name and Hostname must be non-null here, or hashing throws.
                hash ^= 397 * Name.GetHashCode();
                hash ^= 397 * Hostname.GetHashCode();

                // A null SiteId adds nothing to the hash. The set flag is not hashed either, so an
                // unset SiteId and one set to null hash and compare alike.
                if (SiteId != null)

                {

                    hash ^= 397 * SiteId.GetHashCode();

                }

                hash ^= 397 * VehicleTypeId.GetHashCode();
                hash ^= 397 * Length.GetHashCode();
                hash ^= 397 * Width.GetHashCode();
                hash ^= 397 * Height.GetHashCode();

                // Cameras must be non-null to hash. Cameras are XORed like other list elements, so
                // list order does not change the hash and equal cameras cancel in pairs.
                foreach (var element in Cameras)

                {

                    hash ^= 397 * element.GetHashCode();

                }

                return hash;

            }
        }

        public global::System.Guid Id
        {
            get
            {
                return _value_id;
            }
            init
            {
                _set_id = true;
                _value_id = value;
            }
        }

        /// <summary>
        /// This is an explicit implementation, so the flag can be read only through
        /// IUpdateVehicleInputInfo.
        /// </summary>
        bool global::Fenlevan.Edge.GraphQL.State.IUpdateVehicleInputInfo.IsIdSet
        {
            get
            {
                return _set_id;
            }
        }

        public string Name
        {
            get
            {
                return _value_name;
            }
            init
            {
                _set_name = true;
                _value_name = value;
            }
        }

        bool global::Fenlevan.Edge.GraphQL.State.IUpdateVehicleInputInfo.IsNameSet
        {
            get
            {
                return _set_name;
            }
        }

        public string Hostname
        {
            get
            {
                return _value_hostname;
            }
            init
            {
                _set_hostname = true;
                _value_hostname = value;
            }
        }

        bool global::Fenlevan.Edge.GraphQL.State.IUpdateVehicleInputInfo.IsHostnameSet
        {
            get
            {
                return _set_hostname;
            }
        }

        public global::System.Guid? SiteId
        {
            get
            {
                return _value_siteId;
            }
            init
            {
                // Assigning null still marks SiteId as set, which keeps a null value apart from an
                // omitted one.
                _set_siteId = true;
                _value_siteId = value;
            }
        }

        bool global::Fenlevan.Edge.GraphQL.State.IUpdateVehicleInputInfo.IsSiteIdSet
        {
            get
            {
                return _set_siteId;
            }
        }

        public global::System.Guid VehicleTypeId
        {
            get
            {
                return _value_vehicleTypeId;
            }
            init
            {
                _set_vehicleTypeId = true;
                _value_vehicleTypeId = value;
            }
        }

        bool global::Fenlevan.Edge.GraphQL.State.IUpdateVehicleInputInfo.IsVehicleTypeIdSet
        {
            get
            {
                return _set_vehicleTypeId;
            }
        }

        public decimal Length
        {
            get
            {
                return _value_length;
            }
            init
            {
                _set_length = true;
                _value_length = value;
            }
        }

        bool global::Fenlevan.Edge.GraphQL.State.IUpdateVehicleInputInfo.IsLengthSet
        {
            get
            {
                return _set_length;
            }
        }

        public decimal Width
        {
            get
            {
                return _value_width;
            }
            init
            {
                _set_width = true;
                _value_width = value;
            }
        }

        bool global::Fenlevan.Edge.GraphQL.State.IUpdateVehicleInputInfo.IsWidthSet
        {
            get
            {
                return _set_width;
            }
        }

        public decimal Height
        {
            get
            {
                return _value_height;
            }
            init
            {
                _set_height = true;
                _value_height = value;
            }
        }

        bool global::Fenlevan.Edge.GraphQL.State.IUpdateVehicleInputInfo.IsHeightSet
        {
            get
            {
                return _set_height;
            }
        }

        public global::System.Collections.Generic.IReadOnlyList<global::Fenlevan.Edge.GraphQL.VehicleCameraInput> Cameras
        {
            get
            {
                return _value_cameras;
            }
            init
            {
                _set_cameras = true;
                _value_cameras = value;
            }
        }

        bool global::Fenlevan.Edge.GraphQL.State.IUpdateVehicleInputInfo.IsCamerasSet
        {
            get
            {
                return _set_cameras;
            }
        }

        public override string ToString()
        {
            var builder = new global::System.Text.StringBuilder();
            builder.Append("UpdateVehicleInput");
            builder.Append(" { ");
            if (PrintMembers(builder))
            {
                builder.Append(' ');
            }

            builder.Append('}');
            return builder.ToString();
        }

        protected virtual bool PrintMembers(global::System.Text.StringBuilder builder)
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.EnsureSufficientExecutionStack();
            builder.Append("Id = ");
            builder.Append(Id.ToString());
            builder.Append(", Name = ");
            builder.Append(Name);
            builder.Append(", Hostname = ");
            builder.Append(Hostname);
            builder.Append(", SiteId = ");
            builder.Append(SiteId.ToString());
            builder.Append(", VehicleTypeId = ");
            builder.Append(VehicleTypeId.ToString());
            builder.Append(", Length = ");
            builder.Append(Length.ToString());
            builder.Append(", Width = ");
            builder.Append(Width.ToString());
            builder.Append(", Height = ");
            builder.Append(Height.ToString());
            builder.Append(", Cameras = ");
            // Append(object) writes the Cameras list's own ToString result, not each camera.
            builder.Append(Cameras);
            return true;
        }

        /// <summary>
        /// This copy constructor backs `with` expressions, and the set flags travel with their
        /// values. The Cameras list reference is shared between the original and the copy.
        /// </summary>
        protected UpdateVehicleInput(global::Fenlevan.Edge.GraphQL.UpdateVehicleInput original)
        {
            _value_id = original._value_id;
            _set_id = original._set_id;
            _value_name = original._value_name;
            _set_name = original._set_name;
            _value_hostname = original._value_hostname;
            _set_hostname = original._set_hostname;
            _value_siteId = original._value_siteId;
            _set_siteId = original._set_siteId;
            _value_vehicleTypeId = original._value_vehicleTypeId;
            _set_vehicleTypeId = original._set_vehicleTypeId;
            _value_length = original._value_length;
            _set_length = original._set_length;
            _value_width = original._value_width;
            _set_width = original._set_width;
            _value_height = original._value_height;
            _set_height = original._set_height;
            _value_cameras = original._value_cameras;
            _set_cameras = original._set_cameras;
        }

        public UpdateVehicleInput()
        {
        }
    }
}
