/*
 * Reads the `data` element of a GraphQL JSON response into the intermediate data records that the
 * result factories consume. The abstract base holds scalar parsers, resolved once by GraphQL
 * scalar name in its constructor, plus static helpers and readers for records that several
 * operations share. Each operation builder passes its factory to the base and overrides BuildData
 * to read its own root field and wrap the record in that operation's ResultInfo. The readers treat
 * a missing field and a null field alike, and mostly leave required-field checks to the factories;
 * a null mutation root, by contrast, throws here.
 */
#nullable enable

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using StrawberryShake;
using StrawberryShake.Json;
using StrawberryShake.Serialization;

namespace Fenlevan.Edge.GraphQL.State;

/// <summary>
/// Shared by the operation builders: the scalar parsers and the readers for the data types that
/// several operations select. A missing or null field reads as null.
/// </summary>
[global::System.CodeDom.Compiler.GeneratedCode("StrawberryShake", "15.1.4.0")]
public abstract class GraphQLClientResultBuilder<TResultData> : JsonResultBuilder<TResultData> where TResultData : class
{
    /// <summary>
    /// Each parser converts a value already read from JSON as the first type argument into the
    /// second; for example, the UUID parser turns the string read from JSON into a Guid.
    /// </summary>
    private readonly ILeafValueParser<string, string> _stringParser;
    private readonly ILeafValueParser<bool, bool> _booleanParser;
    private readonly ILeafValueParser<int, int> _intParser;
    private readonly ILeafValueParser<long, long> _longParser;
    private readonly ILeafValueParser<double, double> _floatParser;
    private readonly ILeafValueParser<decimal, decimal> _decimalParser;
    private readonly ILeafValueParser<string, Guid> _uUIDParser;
    private readonly ILeafValueParser<string, DateTime> _dateTimeParser;
    private readonly ILeafValueParser<string, TimeSpan> _timeSpanParser;
    private readonly ILeafValueParser<string, global::Fenlevan.Edge.GraphQL.AssetBundleType> _assetBundleTypeParser;

    protected GraphQLClientResultBuilder(IOperationResultDataFactory<TResultData> resultDataFactory, ISerializerResolver serializerResolver)
        : base(resultDataFactory)
    {
        // Resolved once per builder instance from the names the schema gives each scalar, so the
        // Parse helpers below never look them up again.
        _stringParser = serializerResolver.GetLeafValueParser<string, string>("String");
        _booleanParser = serializerResolver.GetLeafValueParser<bool, bool>("Boolean");
        _intParser = serializerResolver.GetLeafValueParser<int, int>("Int");
        _longParser = serializerResolver.GetLeafValueParser<long, long>("Long");
        _floatParser = serializerResolver.GetLeafValueParser<double, double>("Float");
        _decimalParser = serializerResolver.GetLeafValueParser<decimal, decimal>("Decimal");
        _uUIDParser = serializerResolver.GetLeafValueParser<string, Guid>("UUID");
        _dateTimeParser = serializerResolver.GetLeafValueParser<string, DateTime>("DateTime");
        _timeSpanParser = serializerResolver.GetLeafValueParser<string, TimeSpan>("TimeSpan");
        _assetBundleTypeParser = serializerResolver.GetLeafValueParser<string, global::Fenlevan.Edge.GraphQL.AssetBundleType>("AssetBundleType");
    }

    /// <summary>
    /// A missing property and an explicit JSON null both yield null, so {"name":null} and {} read
    /// the same. obj must be a JSON object, or TryGetProperty throws InvalidOperationException.
    /// </summary>
    protected static JsonElement? Field(JsonElement obj, string name)
        => obj.TryGetProperty(name, out var value) && value.ValueKind != JsonValueKind.Null ? value : null;

    /// <summary>
    /// Every object read through these readers must carry __typename, because a missing one makes
    /// GetProperty throw KeyNotFoundException. The query therefore has to select it at every level.
    /// </summary>
    protected static string TypeName(JsonElement obj) => obj.GetProperty("__typename").GetString()!;

    /// <summary>
    /// A null array gives a null list, not an empty one; an empty JSON array gives an empty list.
    /// The list is built eagerly, so element readers run, and can throw, inside this call.
    /// </summary>
    protected static IReadOnlyList<T>? List<T>(JsonElement? array, Func<JsonElement, T> element)
        => array?.EnumerateArray().Select(element).ToList();

    /// <summary>
    /// Each Parse helper reads the raw value with the matching JsonElement getter before handing it
    /// to the scalar parser. A value of the wrong JSON kind throws InvalidOperationException from
    /// the getter; for example, 3000000000 in an Int field throws FormatException from GetInt32.
    /// </summary>
    protected string? ParseString(JsonElement obj, string name) => Field(obj, name) is { } v ? _stringParser.Parse(v.GetString()!) : null;
    protected bool? ParseBoolean(JsonElement obj, string name) => Field(obj, name) is { } v ? _booleanParser.Parse(v.GetBoolean()) : null;
    protected int? ParseInt(JsonElement obj, string name) => Field(obj, name) is { } v ? _intParser.Parse(v.GetInt32()) : null;
    protected long? ParseLong(JsonElement obj, string name) => Field(obj, name) is { } v ? _longParser.Parse(v.GetInt64()) : null;
    /// <summary>
    /// Unlike the other helpers, ParseFloat takes the element itself, so it can serve as List's
    /// element reader. A null entry inside the array reaches GetDouble and throws.
    /// </summary>
    protected double ParseFloat(JsonElement value) => _floatParser.Parse(value.GetDouble());
    protected decimal? ParseDecimal(JsonElement obj, string name) => Field(obj, name) is { } v ? _decimalParser.Parse(v.GetDecimal()) : null;
    protected Guid? ParseUUID(JsonElement obj, string name) => Field(obj, name) is { } v ? _uUIDParser.Parse(v.GetString()!) : null;
    protected DateTime? ParseDateTime(JsonElement obj, string name) => Field(obj, name) is { } v ? _dateTimeParser.Parse(v.GetString()!) : null;
    protected TimeSpan? ParseTimeSpan(JsonElement obj, string name) => Field(obj, name) is { } v ? _timeSpanParser.Parse(v.GetString()!) : null;
    protected global::Fenlevan.Edge.GraphQL.AssetBundleType? ParseAssetBundleType(JsonElement obj, string name)
        => Field(obj, name) is { } v ? _assetBundleTypeParser.Parse(v.GetString()!) : null;

    /// <summary>
    /// Used by mutations whose root field must be present: a missing or null root throws
    /// ArgumentNullException, while a missing errors list becomes null.
    /// </summary>
    protected ResultData DeserializeResultData(JsonElement? obj)
        => obj is { } o ? new ResultData(TypeName(o), List(Field(o, "errors"), DeserializeErrorData)) : throw new ArgumentNullException(nameof(obj));

    /// <summary>
    /// Both code and message are optional and read as null when absent.
    /// </summary>
    protected ErrorData DeserializeErrorData(JsonElement o) => new ErrorData(TypeName(o), ParseString(o, "code"), ParseString(o, "message"));

    /// <summary>
    /// A missing pageInfo gives null here; each factory decides whether to accept that.
    /// </summary>
    protected PageInfoData? DeserializePageInfoData(JsonElement? obj) => obj is { } o
        ? new PageInfoData(TypeName(o), ParseBoolean(o, "hasNextPage"), ParseString(o, "endCursor"), ParseBoolean(o, "hasPreviousPage"), ParseString(o, "startCursor"))
        : null;

    /// <summary>
    /// Shared by GetSite and ListSites, so both read page info, even though the GetSite factory
    /// then ignores it.
    /// </summary>
    protected SitesConnectionData? DeserializeSitesConnectionData(JsonElement? obj) => obj is { } o
        ? new SitesConnectionData(TypeName(o), List(Field(o, "nodes"), DeserializeSiteData), DeserializePageInfoData(Field(o, "pageInfo")))
        : null;

    /// <summary>
    /// The `!` operators only silence nullability warnings. A missing name, assetBundle or
    /// voxelMaps still reaches SiteData as null and is rejected later by the factory.
    /// </summary>
    private SiteData DeserializeSiteData(JsonElement o) => new SiteData(TypeName(o), ParseUUID(o, "id"), ParseString(o, "name")!,
        DeserializeAssetBundleData(Field(o, "assetBundle"))!, List(Field(o, "voxelMaps"), DeserializeVoxelMapData)!);

    /// <summary>
    /// Reads every field that either asset-bundle selection can contain. Fields a query did not
    /// select are absent and come back null, which lets one reader serve both sites and vehicle
    /// types.
    /// </summary>
    protected AssetBundleData? DeserializeAssetBundleData(JsonElement? obj) => obj is { } o
        ? new AssetBundleData(TypeName(o), ParseUUID(o, "id"), ParseAssetBundleType(o, "type"), DeserializeStorageObjectData(Field(o, "bundle"))!,
            ParseString(o, "name")!, DeserializeStorageObjectData(Field(o, "thumbnail"))!)
        : null;

    /// <summary>
    /// contentLength is read through GetInt64, so a length that does not fit in 64 bits throws
    /// FormatException.
    /// </summary>
    private StorageObjectData? DeserializeStorageObjectData(JsonElement? obj) => obj is { } o
        ? new StorageObjectData(TypeName(o), ParseLong(o, "contentLength"), ParseString(o, "contentType")!, ParseString(o, "eTag")!, ParseString(o, "url")!)
        : null;

    /// <summary>
    /// deleteThreshold arrives as a string and becomes a TimeSpan through the TimeSpan parser; id
    /// is read as an Int.
    /// </summary>
    private VoxelMapData DeserializeVoxelMapData(JsonElement o) => new VoxelMapData(TypeName(o),
        ParseDecimal(o, "dimensionResolution"), ParseDecimal(o, "headingResolution"), ParseInt(o, "id"), ParseTimeSpan(o, "deleteThreshold"));
}

[global::System.CodeDom.Compiler.GeneratedCode("StrawberryShake", "15.1.4.0")]
public class RegisterVehicleBuilder(IOperationResultDataFactory<global::Fenlevan.Edge.GraphQL.IRegisterVehicleResult> resultDataFactory, ISerializerResolver serializerResolver)
    : GraphQLClientResultBuilder<global::Fenlevan.Edge.GraphQL.IRegisterVehicleResult>(resultDataFactory, serializerResolver)
{
    protected override IOperationResultDataInfo BuildData(JsonElement data)
        => new RegisterVehicleResultInfo(DeserializeResultOfHubRegistrationResultData(Field(data, "registerVehicle")));

    /// <summary>
    /// value may be absent, giving null registration data. When value is present, it must have its
    /// own __typename. A missing registerVehicle root throws ArgumentNullException here, before any
    /// factory runs.
    /// </summary>
    private ResultOfHubRegistrationResultData DeserializeResultOfHubRegistrationResultData(JsonElement? obj) => obj is { } o
        ? new ResultOfHubRegistrationResultData(TypeName(o),
            Field(o, "value") is { } v ? new HubRegistrationResultData(TypeName(v), ParseString(v, "clientId"), ParseString(v, "clientSecret")) : null,
            List(Field(o, "errors"), DeserializeErrorData))
        : throw new ArgumentNullException(nameof(obj));
}

[global::System.CodeDom.Compiler.GeneratedCode("StrawberryShake", "15.1.4.0")]
public class SaveVehicleEventsBuilder(IOperationResultDataFactory<global::Fenlevan.Edge.GraphQL.ISaveVehicleEventsResult> resultDataFactory, ISerializerResolver serializerResolver)
    : GraphQLClientResultBuilder<global::Fenlevan.Edge.GraphQL.ISaveVehicleEventsResult>(resultDataFactory, serializerResolver)
{
    /// <summary>
    /// The save and update mutations share ResultData, which carries only __typename and the errors
    /// list.
    /// </summary>
    protected override IOperationResultDataInfo BuildData(JsonElement data)
        => new SaveVehicleEventsResultInfo(DeserializeResultData(Field(data, "saveVehicleEvents")));
}

[global::System.CodeDom.Compiler.GeneratedCode("StrawberryShake", "15.1.4.0")]
public class SaveVehicleTelemetryBuilder(IOperationResultDataFactory<global::Fenlevan.Edge.GraphQL.ISaveVehicleTelemetryResult> resultDataFactory, ISerializerResolver serializerResolver)
    : GraphQLClientResultBuilder<global::Fenlevan.Edge.GraphQL.ISaveVehicleTelemetryResult>(resultDataFactory, serializerResolver)
{
    protected override IOperationResultDataInfo BuildData(JsonElement data)
        => new SaveVehicleTelemetryResultInfo(DeserializeResultData(Field(data, "saveVehicleTelemetry")));
}

[global::System.CodeDom.Compiler.GeneratedCode("StrawberryShake", "15.1.4.0")]
public class SaveVoxelMapFeaturesBuilder(IOperationResultDataFactory<global::Fenlevan.Edge.GraphQL.ISaveVoxelMapFeaturesResult> resultDataFactory, ISerializerResolver serializerResolver)
    : GraphQLClientResultBuilder<global::Fenlevan.Edge.GraphQL.ISaveVoxelMapFeaturesResult>(resultDataFactory, serializerResolver)
{
    protected override IOperationResultDataInfo BuildData(JsonElement data)
        => new SaveVoxelMapFeaturesResultInfo(DeserializeResultData(Field(data, "saveVoxelMapFeatures")));
}

[global::System.CodeDom.Compiler.GeneratedCode("StrawberryShake", "15.1.4.0")]
public class UpdateVehicleBuilder(IOperationResultDataFactory<global::Fenlevan.Edge.GraphQL.IUpdateVehicleResult> resultDataFactory, ISerializerResolver serializerResolver)
    : GraphQLClientResultBuilder<global::Fenlevan.Edge.GraphQL.IUpdateVehicleResult>(resultDataFactory, serializerResolver)
{
    protected override IOperationResultDataInfo BuildData(JsonElement data)
        => new UpdateVehicleResultInfo(DeserializeResultData(Field(data, "updateVehicle")));
}

[global::System.CodeDom.Compiler.GeneratedCode("StrawberryShake", "15.1.4.0")]
public class GetSiteBuilder(IOperationResultDataFactory<global::Fenlevan.Edge.GraphQL.IGetSiteResult> resultDataFactory, ISerializerResolver serializerResolver)
    : GraphQLClientResultBuilder<global::Fenlevan.Edge.GraphQL.IGetSiteResult>(resultDataFactory, serializerResolver)
{
    /// <summary>
    /// A missing sites field yields a ResultInfo with null Sites, so the failure surfaces in the
    /// factory rather than here.
    /// </summary>
    protected override IOperationResultDataInfo BuildData(JsonElement data)
        => new GetSiteResultInfo(DeserializeSitesConnectionData(Field(data, "sites")));
}

[global::System.CodeDom.Compiler.GeneratedCode("StrawberryShake", "15.1.4.0")]
public class ListSitesBuilder(IOperationResultDataFactory<global::Fenlevan.Edge.GraphQL.IListSitesResult> resultDataFactory, ISerializerResolver serializerResolver)
    : GraphQLClientResultBuilder<global::Fenlevan.Edge.GraphQL.IListSitesResult>(resultDataFactory, serializerResolver)
{
    protected override IOperationResultDataInfo BuildData(JsonElement data)
        => new ListSitesResultInfo(DeserializeSitesConnectionData(Field(data, "sites")));
}

[global::System.CodeDom.Compiler.GeneratedCode("StrawberryShake", "15.1.4.0")]
public class ListCustomersBuilder(IOperationResultDataFactory<global::Fenlevan.Edge.GraphQL.IListCustomersResult> resultDataFactory, ISerializerResolver serializerResolver)
    : GraphQLClientResultBuilder<global::Fenlevan.Edge.GraphQL.IListCustomersResult>(resultDataFactory, serializerResolver)
{
    /// <summary>
    /// Reads the connection inline. A missing customers root gives a null connection, which the
    /// factory then rejects.
    /// </summary>
    protected override IOperationResultDataInfo BuildData(JsonElement data)
        => new ListCustomersResultInfo(Field(data, "customers") is { } o
            ? new CustomersConnectionData(TypeName(o), List(Field(o, "nodes"), DeserializeCustomerData)!, DeserializePageInfoData(Field(o, "pageInfo"))!)
            : null);

    /// <summary>
    /// id goes through the UUID parser, and a missing name stays null until the factory checks it.
    /// </summary>
    private CustomerData DeserializeCustomerData(JsonElement o) => new CustomerData(TypeName(o), ParseUUID(o, "id"), ParseString(o, "name")!);
}

[global::System.CodeDom.Compiler.GeneratedCode("StrawberryShake", "15.1.4.0")]
public class ListUsersBuilder(IOperationResultDataFactory<global::Fenlevan.Edge.GraphQL.IListUsersResult> resultDataFactory, ISerializerResolver serializerResolver)
    : GraphQLClientResultBuilder<global::Fenlevan.Edge.GraphQL.IListUsersResult>(resultDataFactory, serializerResolver)
{
    /// <summary>
    /// Edge nodes are optional at this stage: an edge without a node gets null, which the factory
    /// then rejects. Each edge and each entry of nodes becomes its own UserData.
    /// </summary>
    protected override IOperationResultDataInfo BuildData(JsonElement data)
        => new ListUsersResultInfo(Field(data, "customerUsersForVehicle") is { } o
            ? new CustomerUsersForVehicleConnectionData(TypeName(o),
                List(Field(o, "edges"), e => new CustomerUsersForVehicleEdgeData(TypeName(e), ParseString(e, "cursor"), Field(e, "node") is { } n ? DeserializeUserData(n) : null)),
                List(Field(o, "nodes"), DeserializeUserData),
                DeserializePageInfoData(Field(o, "pageInfo")))
            : null);

    /// <summary>
    /// All four user fields are optional here, and pinHash is read as a plain string.
    /// </summary>
    private UserData DeserializeUserData(JsonElement o)
        => new UserData(TypeName(o), ParseString(o, "firstName"), ParseString(o, "lastName"), ParseString(o, "pinHash"), ParseString(o, "userName"));
}

[global::System.CodeDom.Compiler.GeneratedCode("StrawberryShake", "15.1.4.0")]
public class ListVehicleTypesBuilder(IOperationResultDataFactory<global::Fenlevan.Edge.GraphQL.IListVehicleTypesResult> resultDataFactory, ISerializerResolver serializerResolver)
    : GraphQLClientResultBuilder<global::Fenlevan.Edge.GraphQL.IListVehicleTypesResult>(resultDataFactory, serializerResolver)
{
    protected override IOperationResultDataInfo BuildData(JsonElement data)
        => new ListVehicleTypesResultInfo(Field(data, "vehicleTypes") is { } o
            ? new VehicleTypesConnectionData(TypeName(o), List(Field(o, "nodes"), DeserializeVehicleTypeData), DeserializePageInfoData(Field(o, "pageInfo")))
            : null);

    /// <summary>
    /// description and name are optional here. assetBundle goes through the shared reader, which
    /// also reads the thumbnail this query needs.
    /// </summary>
    private VehicleTypeData DeserializeVehicleTypeData(JsonElement o) => new VehicleTypeData(TypeName(o),
        ParseString(o, "description"), ParseUUID(o, "id"), ParseString(o, "name"), DeserializeAssetBundleData(Field(o, "assetBundle")));
}

[global::System.CodeDom.Compiler.GeneratedCode("StrawberryShake", "15.1.4.0")]
public class ListSiteVoxelFeaturesBuilder(IOperationResultDataFactory<global::Fenlevan.Edge.GraphQL.IListSiteVoxelFeaturesResult> resultDataFactory, ISerializerResolver serializerResolver)
    : GraphQLClientResultBuilder<global::Fenlevan.Edge.GraphQL.IListSiteVoxelFeaturesResult>(resultDataFactory, serializerResolver)
{
    protected override IOperationResultDataInfo BuildData(JsonElement data)
        => new ListSiteVoxelFeaturesResultInfo(Field(data, "siteVoxelFeatures") is { } o
            ? new SiteVoxelFeaturesConnectionData(TypeName(o), List(Field(o, "nodes"), DeserializeVoxelFeatureData), DeserializePageInfoData(Field(o, "pageInfo")))
            : null);

    /// <summary>
    /// descriptor must be an array of numbers, each read with ParseFloat. timestamp is read as a
    /// string and parsed to a DateTime; the position values and score are read as decimals.
    /// </summary>
    private VoxelFeatureData DeserializeVoxelFeatureData(JsonElement o) => new VoxelFeatureData(TypeName(o),
        List(Field(o, "descriptor"), ParseFloat), ParseBoolean(o, "isDeleted"), ParseDecimal(o, "observerHeading"), ParseDecimal(o, "score"),
        ParseDateTime(o, "timestamp"), ParseDecimal(o, "x"), ParseDecimal(o, "y"), ParseDecimal(o, "z"));
}
