/*
 * Describes one site and what hangs off it. SiteData carries an optional Guid? id and a name, one
 * AssetBundleData and a read-only list of VoxelMapData; AssetBundleData in turn points at two
 * StorageObjectData entries for its bundle and thumbnail. Each of the four records takes a
 * required __typename in its constructor, exposes init-only properties over readonly fields and
 * supports with expressions through a protected copy constructor that shares nested objects.
 * Equals, GetHashCode and ToString descend by value through SiteData, AssetBundleData and
 * StorageObjectData, while the VoxelMaps list joins in only through the list object's own methods.
 */
using System;
using System.Collections.Generic;
using StrawberryShake;

namespace Fenlevan.Edge.GraphQL.State;

[global::System.CodeDom.Compiler.GeneratedCodeAttribute("StrawberryShake", "15.1.4.0")]
public record SiteData
{
    /// <summary>
    /// Readonly backing fields, assigned only during construction, by an init accessor or by the
    /// copy constructor, and read directly by Equals and GetHashCode.
    /// </summary>
    private readonly string _Typename;
    private readonly Guid? _Id;
    private readonly string _Name;
    /// <summary>
    /// Holds one nested AssetBundleData, or null when none was given; because that type is a
    /// record, comparing two SiteData compares their bundles field by field.
    /// </summary>
    private readonly AssetBundleData _AssetBundle;
    /// <summary>
    /// The list object is kept as passed in, not copied, so whoever built it shares it with this
    /// record and with every copy made by a with expression.
    /// </summary>
    private readonly IReadOnlyList<VoxelMapData> _VoxelMaps;
    /// <summary>
    /// Returns typeof(SiteData), so Equals can reject an instance of a derived record, which would
    /// override this, and GetHashCode starts its chain from this type's hash.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("StrawberryShake", "15.1.4.0")]
    protected virtual global::System.Type EqualityContract
        => typeof(SiteData);

    // Constructors
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("StrawberryShake", "15.1.4.0")]
    public SiteData(
        global::System.String __typename,
        global::System.Guid? id = null,
        global::System.String name = null,
        global::Fenlevan.Edge.GraphQL.State.AssetBundleData assetBundle = null,
        global::System.Collections.Generic.IReadOnlyList<global::Fenlevan.Edge.GraphQL.State.VoxelMapData> voxelMaps = null)
    {
        // A null __typename throws ArgumentNullException before any property is set; every other
        // argument may be omitted, so new SiteData("Site") builds a site with no id, name, bundle
        // or maps.
        if (__typename is null)
        {
            throw new global::System.ArgumentNullException(nameof(__typename));
        }

        this.__typename = __typename;
        Id = id;
        Name = name;
        AssetBundle = assetBundle;
        VoxelMaps = voxelMaps;
    }

    // Properties
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("StrawberryShake", "15.1.4.0")]
    public global::System.String __typename
    {
        get => _Typename;
        init => _Typename = value;
    }

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("StrawberryShake", "15.1.4.0")]
    public global::System.Guid? Id
    {
        get => _Id;
        init => _Id = value;
    }

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("StrawberryShake", "15.1.4.0")]
    public global::System.String Name
    {
        get => _Name;
        init => _Name = value;
    }

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("StrawberryShake", "15.1.4.0")]
    public global::Fenlevan.Edge.GraphQL.State.AssetBundleData AssetBundle
    {
        get => _AssetBundle;
        init => _AssetBundle = value;
    }

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("StrawberryShake", "15.1.4.0")]
    public global::System.Collections.Generic.IReadOnlyList<global::Fenlevan.Edge.GraphQL.State.VoxelMapData> VoxelMaps
    {
        get => _VoxelMaps;
        init => _VoxelMaps = value;
    }

    /// <inheritdoc cref="object.ToString()" />
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("StrawberryShake", "15.1.4.0")]
    public override string ToString()
    {
        var builder = new global::System.Text.StringBuilder();
        builder.Append("SiteData");
        builder.Append(" { ");
        // PrintMembers always returns true, so the output ends with a space and a brace; with only
        // __typename "Site" set the result is SiteData { __typename = Site, Id = , Name = ,
        // AssetBundle = , VoxelMaps =  }.
        if (PrintMembers(builder))
        {
            builder.Append(' ');
        }

        builder.Append('}');
        return builder.ToString();
    }

    /// <summary>
    /// The stack check before any output throws InsufficientExecutionStackException, instead of
    /// overflowing the stack, when ToString recurses deeply through nested records.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("StrawberryShake", "15.1.4.0")]
    protected virtual bool PrintMembers(global::System.Text.StringBuilder builder)
    {
        // failsafe
        global::System.Runtime.CompilerServices.RuntimeHelpers.EnsureSufficientExecutionStack();
        
        builder.Append("__typename = ");
        builder.Append(__typename);
        builder.Append(", Id = ");
        // Nullable.ToString yields an empty string when Id has no value, so a missing id prints as
        // nothing rather than as the word null.
        builder.Append(Id.ToString());
        builder.Append(", Name = ");
        builder.Append(Name);
        builder.Append(", AssetBundle = ");
        // Append(object) calls AssetBundleData.ToString, which prints its own braces and the
        // StorageObjectData inside it, so one SiteData line can hold three nested levels; a null
        // bundle appends nothing.
        builder.Append(AssetBundle);
        builder.Append(", VoxelMaps = ");
        // Only the list's own ToString result is written, not the VoxelMapData items it holds.
        builder.Append(VoxelMaps);
        return true;
    }

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("StrawberryShake", "15.1.4.0")]
    public override int GetHashCode()
    {
        var hashCode = global::System.Collections.Generic.EqualityComparer<global::System.Type>.Default.GetHashCode(EqualityContract);
        // Each step multiplies the running value by -1521134295 and adds the next field's hash,
        // with null giving 0; with a seed of 2 the product -3042268590 wraps in an unchecked
        // context to 1252698706 before the addition.
        hashCode = (hashCode * -1521134295) + global::System.Collections.Generic.EqualityComparer<global::System.String>.Default.GetHashCode(_Typename);
        hashCode = (hashCode * -1521134295) + global::System.Collections.Generic.EqualityComparer<global::System.Guid?>.Default.GetHashCode(_Id);
        hashCode = (hashCode * -1521134295) + global::System.Collections.Generic.EqualityComparer<global::System.String>.Default.GetHashCode(_Name);
        // The bundle's hash comes from AssetBundleData's own GetHashCode, so equal bundles held in
        // different instances hash the same, which keeps this consistent with Equals.
        hashCode = (hashCode * -1521134295) + global::System.Collections.Generic.EqualityComparer<global::Fenlevan.Edge.GraphQL.State.AssetBundleData>.Default.GetHashCode(_AssetBundle);
        // The list contributes the hash of the list object itself, matching Equals, which also
        // compares the list as one object.
        hashCode = (hashCode * -1521134295) + global::System.Collections.Generic.EqualityComparer<global::System.Collections.Generic.IReadOnlyList<global::Fenlevan.Edge.GraphQL.State.VoxelMapData>>.Default.GetHashCode(_VoxelMaps);
        return hashCode;
    }

    /// <summary>
    /// Checks for the same reference first, then null, then the exact runtime type, then each field
    /// in declaration order, stopping at the first mismatch; the bundle comparison descends into
    /// AssetBundleData.Equals.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("StrawberryShake", "15.1.4.0")]
    public virtual bool Equals(global::Fenlevan.Edge.GraphQL.State.SiteData other)
        => ReferenceEquals(this, other)
            || (other is not null
                && EqualityContract == other.EqualityContract
                && global::System.Collections.Generic.EqualityComparer<global::System.String>.Default.Equals(_Typename, other._Typename)
                && global::System.Collections.Generic.EqualityComparer<global::System.Guid?>.Default.Equals(_Id, other._Id)
                && global::System.Collections.Generic.EqualityComparer<global::System.String>.Default.Equals(_Name, other._Name)
                && global::System.Collections.Generic.EqualityComparer<global::Fenlevan.Edge.GraphQL.State.AssetBundleData>.Default.Equals(_AssetBundle, other._AssetBundle)
                && global::System.Collections.Generic.EqualityComparer<global::System.Collections.Generic.IReadOnlyList<global::Fenlevan.Edge.GraphQL.State.VoxelMapData>>.Default.Equals(_VoxelMaps, other._VoxelMaps));

    // Copy Constructor
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("StrawberryShake", "15.1.4.0")]
    protected SiteData(global::Fenlevan.Edge.GraphQL.State.SiteData original)
    {
        // A with expression runs this copy and then its own init assignments; the bundle and list
        // references are copied, so the new record shares them with the original.
        _Typename = original._Typename;
        _Id = original._Id;
        _Name = original._Name;
        _AssetBundle = original._AssetBundle;
        _VoxelMaps = original._VoxelMaps;
    }
}

/// <summary>
/// Generic asset and Asset bundle support.
/// </summary>
[global::System.CodeDom.Compiler.GeneratedCode("StrawberryShake", "15.1.4.0")]
public record AssetBundleData
{
    /// <summary>
    /// Bundle and Thumbnail are separate references of the same StorageObjectData type; they may be
    /// null, distinct or the same instance, and each member handles them independently.
    /// </summary>
    private readonly string _Typename;
    private readonly Guid? _Id;
    /// <summary>
    /// Nullable enum: null means no type was given, which Equals and GetHashCode keep distinct from
    /// every defined AssetBundleType value.
    /// </summary>
    private readonly AssetBundleType? _Type;
    private readonly StorageObjectData _Bundle;
    private readonly string _Name;
    private readonly StorageObjectData _Thumbnail;
    /// <summary>
    /// Returns typeof(AssetBundleData); Equals and GetHashCode both depend on it, so an instance of
    /// a derived record never equals a plain one.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("StrawberryShake", "15.1.4.0")]
    protected virtual global::System.Type EqualityContract
        => typeof(AssetBundleData);

    // Constructors
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("StrawberryShake", "15.1.4.0")]
    public AssetBundleData(
        global::System.String __typename,
        global::System.Guid? id = null,
        global::Fenlevan.Edge.GraphQL.AssetBundleType? type = null,
        global::Fenlevan.Edge.GraphQL.State.StorageObjectData bundle = null,
        global::System.String name = null,
        global::Fenlevan.Edge.GraphQL.State.StorageObjectData thumbnail = null)
    {
        // The only guard is on __typename; an AssetBundleData with just a __typename is valid and
        // prints every other member as empty.
        if (__typename is null)
        {
            throw new global::System.ArgumentNullException(nameof(__typename));
        }

        this.__typename = __typename;
        Id = id;
        Type = type;
        Bundle = bundle;
        Name = name;
        Thumbnail = thumbnail;
    }

    // Properties
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("StrawberryShake", "15.1.4.0")]
    public global::System.String __typename
    {
        get => _Typename;
        init => _Typename = value;
    }

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("StrawberryShake", "15.1.4.0")]
    public global::System.Guid? Id
    {
        get => _Id;
        init => _Id = value;
    }

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("StrawberryShake", "15.1.4.0")]
    public global::Fenlevan.Edge.GraphQL.AssetBundleType? Type
    {
        get => _Type;
        init => _Type = value;
    }

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("StrawberryShake", "15.1.4.0")]
    public global::Fenlevan.Edge.GraphQL.State.StorageObjectData Bundle
    {
        get => _Bundle;
        init => _Bundle = value;
    }

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("StrawberryShake", "15.1.4.0")]
    public global::System.String Name
    {
        get => _Name;
        init => _Name = value;
    }

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("StrawberryShake", "15.1.4.0")]
    public global::Fenlevan.Edge.GraphQL.State.StorageObjectData Thumbnail
    {
        get => _Thumbnail;
        init => _Thumbnail = value;
    }

    /// <inheritdoc cref="object.ToString()" />
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("StrawberryShake", "15.1.4.0")]
    public override string ToString()
    {
        var builder = new global::System.Text.StringBuilder();
        builder.Append("AssetBundleData");
        builder.Append(" { ");
        // The space before the closing brace is always added, because PrintMembers always returns
        // true.
        if (PrintMembers(builder))
        {
            builder.Append(' ');
        }

        builder.Append('}');
        return builder.ToString();
    }

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("StrawberryShake", "15.1.4.0")]
    protected virtual bool PrintMembers(global::System.Text.StringBuilder builder)
    {
        // failsafe
        global::System.Runtime.CompilerServices.RuntimeHelpers.EnsureSufficientExecutionStack();
        
        builder.Append("__typename = ");
        builder.Append(__typename);
        builder.Append(", Id = ");
        builder.Append(Id.ToString());
        builder.Append(", Type = ");
        // Type prints through Enum.ToString: a defined value prints its name, a value with no
        // defined name prints as its number, and null prints as empty.
        builder.Append(Type.ToString());
        builder.Append(", Bundle = ");
        // Bundle and Thumbnail each print their full StorageObjectData form, braces included, or
        // nothing when null.
        builder.Append(Bundle);
        builder.Append(", Name = ");
        builder.Append(Name);
        builder.Append(", Thumbnail = ");
        builder.Append(Thumbnail);
        return true;
    }

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("StrawberryShake", "15.1.4.0")]
    public override int GetHashCode()
    {
        // Seeds the hash from EqualityContract and folds in the six fields in declaration order;
        // reordering these lines changes every hash value but not equality.
        var hashCode = global::System.Collections.Generic.EqualityComparer<global::System.Type>.Default.GetHashCode(EqualityContract);
        hashCode = (hashCode * -1521134295) + global::System.Collections.Generic.EqualityComparer<global::System.String>.Default.GetHashCode(_Typename);
        hashCode = (hashCode * -1521134295) + global::System.Collections.Generic.EqualityComparer<global::System.Guid?>.Default.GetHashCode(_Id);
        hashCode = (hashCode * -1521134295) + global::System.Collections.Generic.EqualityComparer<global::System.Nullable<global::Fenlevan.Edge.GraphQL.AssetBundleType>>.Default.GetHashCode(_Type);
        // StorageObjectData hashes by value, so two distinct but equal storage objects give the
        // same contribution here.
        hashCode = (hashCode * -1521134295) + global::System.Collections.Generic.EqualityComparer<global::Fenlevan.Edge.GraphQL.State.StorageObjectData>.Default.GetHashCode(_Bundle);
        hashCode = (hashCode * -1521134295) + global::System.Collections.Generic.EqualityComparer<global::System.String>.Default.GetHashCode(_Name);
        hashCode = (hashCode * -1521134295) + global::System.Collections.Generic.EqualityComparer<global::Fenlevan.Edge.GraphQL.State.StorageObjectData>.Default.GetHashCode(_Thumbnail);
        return hashCode;
    }

    /// <summary>
    /// Compares fields in the same order as GetHashCode; Bundle and Thumbnail go through
    /// StorageObjectData.Equals, which compares their strings ordinally.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("StrawberryShake", "15.1.4.0")]
    public virtual bool Equals(global::Fenlevan.Edge.GraphQL.State.AssetBundleData other)
        => ReferenceEquals(this, other)
            || (other is not null
                && EqualityContract == other.EqualityContract
                && global::System.Collections.Generic.EqualityComparer<global::System.String>.Default.Equals(_Typename, other._Typename)
                && global::System.Collections.Generic.EqualityComparer<global::System.Guid?>.Default.Equals(_Id, other._Id)
                && global::System.Collections.Generic.EqualityComparer<global::System.Nullable<global::Fenlevan.Edge.GraphQL.AssetBundleType>>.Default.Equals(_Type, other._Type)
                && global::System.Collections.Generic.EqualityComparer<global::Fenlevan.Edge.GraphQL.State.StorageObjectData>.Default.Equals(_Bundle, other._Bundle)
                && global::System.Collections.Generic.EqualityComparer<global::System.String>.Default.Equals(_Name, other._Name)
                && global::System.Collections.Generic.EqualityComparer<global::Fenlevan.Edge.GraphQL.State.StorageObjectData>.Default.Equals(_Thumbnail, other._Thumbnail));

    // Copy Constructor
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("StrawberryShake", "15.1.4.0")]
    protected AssetBundleData(global::Fenlevan.Edge.GraphQL.State.AssetBundleData original)
    {
        // Shallow copy: the two StorageObjectData references are shared with the original rather
        // than duplicated.
        _Typename = original._Typename;
        _Id = original._Id;
        _Type = original._Type;
        _Bundle = original._Bundle;
        _Name = original._Name;
        _Thumbnail = original._Thumbnail;
    }
}

[global::System.CodeDom.Compiler.GeneratedCodeAttribute("StrawberryShake", "15.1.4.0")]
public record VoxelMapData
{
    private readonly string _Typename;
    /// <summary>
    /// Decimal keeps its scale, so 0.5 and 0.50 are stored differently yet compare equal and hash
    /// alike; only ToString shows the difference.
    /// </summary>
    private readonly decimal? _DimensionResolution;
    private readonly decimal? _HeadingResolution;
    /// <summary>
    /// Unlike the Guid? Id of SiteData and AssetBundleData, this Id is an int?.
    /// </summary>
    private readonly int? _Id;
    /// <summary>
    /// Null means no threshold was given; a zero TimeSpan is a distinct, non-null value.
    /// </summary>
    private readonly TimeSpan? _DeleteThreshold;
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("StrawberryShake", "15.1.4.0")]
    protected virtual global::System.Type EqualityContract
        => typeof(VoxelMapData);

    // Constructors
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("StrawberryShake", "15.1.4.0")]
    public VoxelMapData(
        global::System.String __typename,
        global::System.Decimal? dimensionResolution = null,
        global::System.Decimal? headingResolution = null,
        global::System.Int32? id = null,
        global::System.TimeSpan? deleteThreshold = null)
    {
        // Rejects a null __typename; the two resolutions, the id and the threshold all default to
        // null.
        if (__typename is null)
        {
            throw new global::System.ArgumentNullException(nameof(__typename));
        }

        this.__typename = __typename;
        DimensionResolution = dimensionResolution;
        HeadingResolution = headingResolution;
        Id = id;
        DeleteThreshold = deleteThreshold;
    }

    // Properties
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("StrawberryShake", "15.1.4.0")]
    public global::System.String __typename
    {
        get => _Typename;
        init => _Typename = value;
    }

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("StrawberryShake", "15.1.4.0")]
    public global::System.Decimal? DimensionResolution
    {
        get => _DimensionResolution;
        init => _DimensionResolution = value;
    }

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("StrawberryShake", "15.1.4.0")]
    public global::System.Decimal? HeadingResolution
    {
        get => _HeadingResolution;
        init => _HeadingResolution = value;
    }

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("StrawberryShake", "15.1.4.0")]
    public global::System.Int32? Id
    {
        get => _Id;
        init => _Id = value;
    }

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("StrawberryShake", "15.1.4.0")]
    public global::System.TimeSpan? DeleteThreshold
    {
        get => _DeleteThreshold;
        init => _DeleteThreshold = value;
    }

    /// <inheritdoc cref="object.ToString()" />
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("StrawberryShake", "15.1.4.0")]
    public override string ToString()
    {
        var builder = new global::System.Text.StringBuilder();
        builder.Append("VoxelMapData");
        builder.Append(" { ");
        // For __typename VoxelMap, DimensionResolution 0.5, Id 3 and a 90 second DeleteThreshold,
        // a culture with a period separator gives VoxelMapData { __typename = VoxelMap,
        // DimensionResolution = 0.5, HeadingResolution = , Id = 3, DeleteThreshold = 00:01:30 }.
        if (PrintMembers(builder))
        {
            builder.Append(' ');
        }

        builder.Append('}');
        return builder.ToString();
    }

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("StrawberryShake", "15.1.4.0")]
    protected virtual bool PrintMembers(global::System.Text.StringBuilder builder)
    {
        // failsafe
        global::System.Runtime.CompilerServices.RuntimeHelpers.EnsureSufficientExecutionStack();
        
        builder.Append("__typename = ");
        builder.Append(__typename);
        builder.Append(", DimensionResolution = ");
        // Decimal.ToString uses the current culture, so the same value may print as 0.5 or 0,5
        // depending on the thread's culture; equality is unaffected.
        builder.Append(DimensionResolution.ToString());
        builder.Append(", HeadingResolution = ");
        builder.Append(HeadingResolution.ToString());
        builder.Append(", Id = ");
        builder.Append(Id.ToString());
        builder.Append(", DeleteThreshold = ");
        // TimeSpan.ToString uses its constant format, [-][d.]hh:mm:ss[.fffffff], which does not
        // change with culture.
        builder.Append(DeleteThreshold.ToString());
        return true;
    }

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("StrawberryShake", "15.1.4.0")]
    public override int GetHashCode()
    {
        var hashCode = global::System.Collections.Generic.EqualityComparer<global::System.Type>.Default.GetHashCode(EqualityContract);
        hashCode = (hashCode * -1521134295) + global::System.Collections.Generic.EqualityComparer<global::System.String>.Default.GetHashCode(_Typename);
        // Decimal hashing agrees with decimal equality, so resolutions 0.5 and 0.50 contribute the
        // same value here.
        hashCode = (hashCode * -1521134295) + global::System.Collections.Generic.EqualityComparer<global::System.Nullable<global::System.Decimal>>.Default.GetHashCode(_DimensionResolution);
        hashCode = (hashCode * -1521134295) + global::System.Collections.Generic.EqualityComparer<global::System.Nullable<global::System.Decimal>>.Default.GetHashCode(_HeadingResolution);
        hashCode = (hashCode * -1521134295) + global::System.Collections.Generic.EqualityComparer<global::System.Nullable<global::System.Int32>>.Default.GetHashCode(_Id);
        hashCode = (hashCode * -1521134295) + global::System.Collections.Generic.EqualityComparer<global::System.Nullable<global::System.TimeSpan>>.Default.GetHashCode(_DeleteThreshold);
        return hashCode;
    }

    /// <summary>
    /// Returns true for two maps whose resolutions differ only in trailing zeros, such as 0.5 and
    /// 0.50, even though ToString prints them differently.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("StrawberryShake", "15.1.4.0")]
    public virtual bool Equals(global::Fenlevan.Edge.GraphQL.State.VoxelMapData other)
        => ReferenceEquals(this, other)
            || (other is not null
                && EqualityContract == other.EqualityContract
                && global::System.Collections.Generic.EqualityComparer<global::System.String>.Default.Equals(_Typename, other._Typename)
                && global::System.Collections.Generic.EqualityComparer<global::System.Nullable<global::System.Decimal>>.Default.Equals(_DimensionResolution, other._DimensionResolution)
                && global::System.Collections.Generic.EqualityComparer<global::System.Nullable<global::System.Decimal>>.Default.Equals(_HeadingResolution, other._HeadingResolution)
                && global::System.Collections.Generic.EqualityComparer<global::System.Nullable<global::System.Int32>>.Default.Equals(_Id, other._Id)
                && global::System.Collections.Generic.EqualityComparer<global::System.Nullable<global::System.TimeSpan>>.Default.Equals(_DeleteThreshold, other._DeleteThreshold));

    // Copy Constructor
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("StrawberryShake", "15.1.4.0")]
    protected VoxelMapData(global::Fenlevan.Edge.GraphQL.State.VoxelMapData original)
    {
        // All fields are nullable value types or a string, so this copy shares no mutable state
        // with the original.
        _Typename = original._Typename;
        _DimensionResolution = original._DimensionResolution;
        _HeadingResolution = original._HeadingResolution;
        _Id = original._Id;
        _DeleteThreshold = original._DeleteThreshold;
    }
}

[global::System.CodeDom.Compiler.GeneratedCodeAttribute("StrawberryShake", "15.1.4.0")]
public record StorageObjectData
{
    private readonly string _Typename;
    /// <summary>
    /// Null means no length was given, while 0 is a real value that compares and prints
    /// differently.
    /// </summary>
    private readonly long? _ContentLength;
    private readonly string _ContentType;
    private readonly string _ETag;
    /// <summary>
    /// Url is kept as a plain string; nothing here parses or checks it.
    /// </summary>
    private readonly string _Url;
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("StrawberryShake", "15.1.4.0")]
    protected virtual global::System.Type EqualityContract
        => typeof(StorageObjectData);

    // Constructors
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("StrawberryShake", "15.1.4.0")]
    public StorageObjectData(
        global::System.String __typename,
        global::System.Int64? contentLength = null,
        global::System.String contentType = null,
        global::System.String eTag = null,
        global::System.String url = null)
    {
        // Only __typename is required; content length, content type, ETag and URL may each be
        // null.
        if (__typename is null)
        {
            throw new global::System.ArgumentNullException(nameof(__typename));
        }

        this.__typename = __typename;
        ContentLength = contentLength;
        ContentType = contentType;
        ETag = eTag;
        Url = url;
    }

    // Properties
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("StrawberryShake", "15.1.4.0")]
    public global::System.String __typename
    {
        get => _Typename;
        init => _Typename = value;
    }

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("StrawberryShake", "15.1.4.0")]
    public global::System.Int64? ContentLength
    {
        get => _ContentLength;
        init => _ContentLength = value;
    }

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("StrawberryShake", "15.1.4.0")]
    public global::System.String ContentType
    {
        get => _ContentType;
        init => _ContentType = value;
    }

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("StrawberryShake", "15.1.4.0")]
    public global::System.String ETag
    {
        get => _ETag;
        init => _ETag = value;
    }

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("StrawberryShake", "15.1.4.0")]
    public global::System.String Url
    {
        get => _Url;
        init => _Url = value;
    }

    /// <inheritdoc cref="object.ToString()" />
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("StrawberryShake", "15.1.4.0")]
    public override string ToString()
    {
        var builder = new global::System.Text.StringBuilder();
        builder.Append("StorageObjectData");
        builder.Append(" { ");
        // Produces StorageObjectData { ... } with a space before the closing brace, as
        // PrintMembers always returns true.
        if (PrintMembers(builder))
        {
            builder.Append(' ');
        }

        builder.Append('}');
        return builder.ToString();
    }

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("StrawberryShake", "15.1.4.0")]
    protected virtual bool PrintMembers(global::System.Text.StringBuilder builder)
    {
        // failsafe
        global::System.Runtime.CompilerServices.RuntimeHelpers.EnsureSufficientExecutionStack();
        
        builder.Append("__typename = ");
        builder.Append(__typename);
        builder.Append(", ContentLength = ");
        // A null ContentLength prints as empty through Nullable.ToString; the string fields that
        // follow append nothing when null.
        builder.Append(ContentLength.ToString());
        builder.Append(", ContentType = ");
        builder.Append(ContentType);
        builder.Append(", ETag = ");
        builder.Append(ETag);
        builder.Append(", Url = ");
        builder.Append(Url);
        return true;
    }

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("StrawberryShake", "15.1.4.0")]
    public override int GetHashCode()
    {
        // String fields hash through the default ordinal comparer, so ETag values that differ only
        // in letter case hash differently, matching Equals.
        var hashCode = global::System.Collections.Generic.EqualityComparer<global::System.Type>.Default.GetHashCode(EqualityContract);
        hashCode = (hashCode * -1521134295) + global::System.Collections.Generic.EqualityComparer<global::System.String>.Default.GetHashCode(_Typename);
        hashCode = (hashCode * -1521134295) + global::System.Collections.Generic.EqualityComparer<global::System.Nullable<global::System.Int64>>.Default.GetHashCode(_ContentLength);
        hashCode = (hashCode * -1521134295) + global::System.Collections.Generic.EqualityComparer<global::System.String>.Default.GetHashCode(_ContentType);
        hashCode = (hashCode * -1521134295) + global::System.Collections.Generic.EqualityComparer<global::System.String>.Default.GetHashCode(_ETag);
        hashCode = (hashCode * -1521134295) + global::System.Collections.Generic.EqualityComparer<global::System.String>.Default.GetHashCode(_Url);
        return hashCode;
    }

    /// <summary>
    /// String comparisons are ordinal and case-sensitive, so ETag "abc" and "ABC" make two
    /// otherwise identical storage objects unequal.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("StrawberryShake", "15.1.4.0")]
    public virtual bool Equals(global::Fenlevan.Edge.GraphQL.State.StorageObjectData other)
        => ReferenceEquals(this, other)
            || (other is not null
                && EqualityContract == other.EqualityContract
                && global::System.Collections.Generic.EqualityComparer<global::System.String>.Default.Equals(_Typename, other._Typename)
                && global::System.Collections.Generic.EqualityComparer<global::System.Nullable<global::System.Int64>>.Default.Equals(_ContentLength, other._ContentLength)
                && global::System.Collections.Generic.EqualityComparer<global::System.String>.Default.Equals(_ContentType, other._ContentType)
                && global::System.Collections.Generic.EqualityComparer<global::System.String>.Default.Equals(_ETag, other._ETag)
                && global::System.Collections.Generic.EqualityComparer<global::System.String>.Default.Equals(_Url, other._Url));

    // Copy Constructor
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("StrawberryShake", "15.1.4.0")]
    protected StorageObjectData(global::Fenlevan.Edge.GraphQL.State.StorageObjectData original)
    {
        // Copies the five backing fields as they are; a with expression then overrides whichever
        // properties it names.
        _Typename = original._Typename;
        _ContentLength = original._ContentLength;
        _ContentType = original._ContentType;
        _ETag = original._ETag;
        _Url = original._Url;
    }
}
