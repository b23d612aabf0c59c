/*
 * Turns the intermediate data records read from a GraphQL response into the typed result objects
 * that callers receive, with one factory class per query operation. Each public Create accepts
 * only its own operation's ResultInfo. It then walks the record tree top-down through private map
 * methods, one per selected object level, and builds each result object from its mapped children.
 * Fields that a result type treats as required are checked with `?? throw new
 * ArgumentNullException()`, so one missing value aborts the whole result instead of producing a
 * partial one. Optional fields are passed through unchanged. Lists are materialized with ToList,
 * so every element is mapped, and can fail, during Create itself.
 */
#nullable enable

using System;
using System.Collections.Generic;
using System.Linq;
using StrawberryShake;

namespace Fenlevan.Edge.GraphQL.State;

/// <summary>
/// Builds GetSiteResult from the site connection. Unlike the ListSites factory below, it maps only
/// the nodes and never reads the connection's page info.
/// </summary>
[global::System.CodeDom.Compiler.GeneratedCode("StrawberryShake", "15.1.4.0")]
public class GetSiteResultFactory : global::StrawberryShake.IOperationResultDataFactory<global::Fenlevan.Edge.GraphQL.GetSiteResult>
{
    /// <summary>
    /// The non-generic interface reports IGetSiteResult as the result type, even though the typed
    /// Create returns GetSiteResult.
    /// </summary>
    global::System.Type global::StrawberryShake.IOperationResultDataFactory.ResultType => typeof(global::Fenlevan.Edge.GraphQL.IGetSiteResult);

    /// <summary>
    /// Dispatches on the runtime type of dataInfo. A GetSiteResultInfo is mapped; anything else
    /// ends in ArgumentException, including another operation's info or null, because `null is
    /// GetSiteResultInfo` is false.
    /// </summary>
    public global::Fenlevan.Edge.GraphQL.GetSiteResult Create(global::StrawberryShake.IOperationResultDataInfo dataInfo, global::StrawberryShake.IEntityStoreSnapshot? snapshot = null)
    {
        if (dataInfo is GetSiteResultInfo resultInfo)
        {
            // Sites is nullable. A null value is not turned into an empty result; the map method
            // below rejects it with ArgumentNullException.
            return new global::Fenlevan.Edge.GraphQL.GetSiteResult(MapNonNullableIGetSite_Sites(resultInfo.Sites));
        }

        throw new ArgumentException("GetSiteResultInfo expected.");
    }

    /// <summary>
    /// A null connection throws before anything else is read. A null Nodes list is not rejected:
    /// `?.` yields null and the `!` only silences the compiler, so the connection is built with a
    /// null node list. An empty list maps to an empty list.
    /// </summary>
    private global::Fenlevan.Edge.GraphQL.IGetSite_Sites MapNonNullableIGetSite_Sites(SitesConnectionData? data) => new global::Fenlevan.Edge.GraphQL.GetSite_Sites_SitesConnection(
        (data ?? throw new ArgumentNullException()).Nodes?.Select(MapNonNullableIGetSite_Sites_Nodes).ToList()!);

    /// <summary>
    /// Id, Name, AssetBundle and VoxelMaps must all be present. Any null throws an
    /// ArgumentNullException with no parameter name, so the exception alone does not say which
    /// field was missing. The arguments are positional, so their order must match this result
    /// type's constructor.
    /// </summary>
    private global::Fenlevan.Edge.GraphQL.IGetSite_Sites_Nodes MapNonNullableIGetSite_Sites_Nodes(SiteData data) => new global::Fenlevan.Edge.GraphQL.GetSite_Sites_Nodes_Site(
        data.Id ?? throw new ArgumentNullException(),
        data.Name ?? throw new ArgumentNullException(),
        MapNonNullableIGetSite_Sites_Nodes_AssetBundle(data.AssetBundle ?? throw new ArgumentNullException()),
        (data.VoxelMaps ?? throw new ArgumentNullException()).Select(MapNonNullableIGetSite_Sites_Nodes_VoxelMaps).ToList());

    /// <summary>
    /// Only Id, Type and Bundle of the shared AssetBundleData are used here. Name and Thumbnail,
    /// which the vehicle-type mapping needs, are ignored even when present.
    /// </summary>
    private global::Fenlevan.Edge.GraphQL.IGetSite_Sites_Nodes_AssetBundle MapNonNullableIGetSite_Sites_Nodes_AssetBundle(AssetBundleData data) => new global::Fenlevan.Edge.GraphQL.GetSite_Sites_Nodes_AssetBundle_AssetBundle(
        data.Id ?? throw new ArgumentNullException(), data.Type ?? throw new ArgumentNullException(), MapNonNullableIGetSite_Sites_Nodes_AssetBundle_Bundle(data.Bundle ?? throw new ArgumentNullException()));

    /// <summary>
    /// Url is the only required storage field. ContentLength, ContentType and ETag may be null and
    /// are passed through as they are.
    /// </summary>
    private global::Fenlevan.Edge.GraphQL.IGetSite_Sites_Nodes_AssetBundle_Bundle MapNonNullableIGetSite_Sites_Nodes_AssetBundle_Bundle(StorageObjectData data) => new global::Fenlevan.Edge.GraphQL.GetSite_Sites_Nodes_AssetBundle_Bundle_StorageObject(
        data.ContentLength, data.ContentType, data.ETag, data.Url ?? throw new ArgumentNullException());

    /// <summary>
    /// All four voxel-map values are required. A single map with DeleteThreshold absent fails its
    /// site, and with it the whole result, rather than being skipped.
    /// </summary>
    private global::Fenlevan.Edge.GraphQL.IGetSite_Sites_Nodes_VoxelMaps MapNonNullableIGetSite_Sites_Nodes_VoxelMaps(VoxelMapData data) => new global::Fenlevan.Edge.GraphQL.GetSite_Sites_Nodes_VoxelMaps_VoxelMap(
        data.DimensionResolution ?? throw new ArgumentNullException(), data.HeadingResolution ?? throw new ArgumentNullException(), data.Id ?? throw new ArgumentNullException(), data.DeleteThreshold ?? throw new ArgumentNullException());

    /// <summary>
    /// Callers holding only the non-generic interface get the same type check, null checks and
    /// exceptions as the typed Create, with the result returned as object.
    /// </summary>
    object global::StrawberryShake.IOperationResultDataFactory.Create(global::StrawberryShake.IOperationResultDataInfo dataInfo, global::StrawberryShake.IEntityStoreSnapshot? snapshot) => Create(dataInfo, snapshot);
}

/// <summary>
/// Applies the same mapping as the GetSite factory to the same SitesConnectionData, but into its
/// own set of result types, and additionally maps the connection's page info.
/// </summary>
[global::System.CodeDom.Compiler.GeneratedCode("StrawberryShake", "15.1.4.0")]
public class ListSitesResultFactory : global::StrawberryShake.IOperationResultDataFactory<global::Fenlevan.Edge.GraphQL.ListSitesResult>
{
    global::System.Type global::StrawberryShake.IOperationResultDataFactory.ResultType => typeof(global::Fenlevan.Edge.GraphQL.IListSitesResult);

    public global::Fenlevan.Edge.GraphQL.ListSitesResult Create(global::StrawberryShake.IOperationResultDataInfo dataInfo, global::StrawberryShake.IEntityStoreSnapshot? snapshot = null)
    {
        if (dataInfo is ListSitesResultInfo resultInfo)
        {
            // Sites comes from the same root field that the GetSite builder reads, using the same
            // shared reader.
            return new global::Fenlevan.Edge.GraphQL.ListSitesResult(MapNonNullableIListSites_Sites(resultInfo.Sites));
        }

        throw new ArgumentException("ListSitesResultInfo expected.");
    }

    /// <summary>
    /// PageInfo is mandatory here: a null PageInfo throws even when Nodes is present, while Nodes
    /// itself may still be null. The second dereference of data needs no check of its own because
    /// the first argument already threw on null.
    /// </summary>
    private global::Fenlevan.Edge.GraphQL.IListSites_Sites MapNonNullableIListSites_Sites(SitesConnectionData? data) => new global::Fenlevan.Edge.GraphQL.ListSites_Sites_SitesConnection(
        (data ?? throw new ArgumentNullException()).Nodes?.Select(MapNonNullableIListSites_Sites_Nodes).ToList()!,
        MapNonNullableIListSites_Sites_PageInfo(data.PageInfo ?? throw new ArgumentNullException()));

    /// <summary>
    /// The required fields match the GetSite node mapping, but the result types are separate, so
    /// changing the rules here leaves GetSite unaffected.
    /// </summary>
    private global::Fenlevan.Edge.GraphQL.IListSites_Sites_Nodes MapNonNullableIListSites_Sites_Nodes(SiteData data) => new global::Fenlevan.Edge.GraphQL.ListSites_Sites_Nodes_Site(
        data.Id ?? throw new ArgumentNullException(),
        data.Name ?? throw new ArgumentNullException(),
        MapNonNullableIListSites_Sites_Nodes_AssetBundle(data.AssetBundle ?? throw new ArgumentNullException()),
        (data.VoxelMaps ?? throw new ArgumentNullException()).Select(MapNonNullableIListSites_Sites_Nodes_VoxelMaps).ToList());

    private global::Fenlevan.Edge.GraphQL.IListSites_Sites_Nodes_AssetBundle MapNonNullableIListSites_Sites_Nodes_AssetBundle(AssetBundleData data) => new global::Fenlevan.Edge.GraphQL.ListSites_Sites_Nodes_AssetBundle_AssetBundle(
        data.Id ?? throw new ArgumentNullException(), data.Type ?? throw new ArgumentNullException(), MapNonNullableIListSites_Sites_Nodes_AssetBundle_Bundle(data.Bundle ?? throw new ArgumentNullException()));

    private global::Fenlevan.Edge.GraphQL.IListSites_Sites_Nodes_AssetBundle_Bundle MapNonNullableIListSites_Sites_Nodes_AssetBundle_Bundle(StorageObjectData data) => new global::Fenlevan.Edge.GraphQL.ListSites_Sites_Nodes_AssetBundle_Bundle_StorageObject(
        data.ContentLength, data.ContentType, data.ETag, data.Url ?? throw new ArgumentNullException());

    private global::Fenlevan.Edge.GraphQL.IListSites_Sites_Nodes_VoxelMaps MapNonNullableIListSites_Sites_Nodes_VoxelMaps(VoxelMapData data) => new global::Fenlevan.Edge.GraphQL.ListSites_Sites_Nodes_VoxelMaps_VoxelMap(
        data.DimensionResolution ?? throw new ArgumentNullException(), data.HeadingResolution ?? throw new ArgumentNullException(), data.Id ?? throw new ArgumentNullException(), data.DeleteThreshold ?? throw new ArgumentNullException());

    /// <summary>
    /// HasNextPage must be present. EndCursor may be null and is passed through, so a caller paging
    /// forward has to handle a null cursor. HasPreviousPage and StartCursor are not read.
    /// </summary>
    private global::Fenlevan.Edge.GraphQL.IListSites_Sites_PageInfo MapNonNullableIListSites_Sites_PageInfo(PageInfoData data) => new global::Fenlevan.Edge.GraphQL.ListSites_Sites_PageInfo_PageInfo(data.HasNextPage ?? throw new ArgumentNullException(), data.EndCursor);

    object global::StrawberryShake.IOperationResultDataFactory.Create(global::StrawberryShake.IOperationResultDataInfo dataInfo, global::StrawberryShake.IEntityStoreSnapshot? snapshot) => Create(dataInfo, snapshot);
}

/// <summary>
/// Maps a flat list of customers plus page info, with the same null rules as ListSites: nodes may
/// be null, but the connection and its page info may not.
/// </summary>
[global::System.CodeDom.Compiler.GeneratedCode("StrawberryShake", "15.1.4.0")]
public class ListCustomersResultFactory : global::StrawberryShake.IOperationResultDataFactory<global::Fenlevan.Edge.GraphQL.ListCustomersResult>
{
    global::System.Type global::StrawberryShake.IOperationResultDataFactory.ResultType => typeof(global::Fenlevan.Edge.GraphQL.IListCustomersResult);

    public global::Fenlevan.Edge.GraphQL.ListCustomersResult Create(global::StrawberryShake.IOperationResultDataInfo dataInfo, global::StrawberryShake.IEntityStoreSnapshot? snapshot = null)
    {
        if (dataInfo is ListCustomersResultInfo resultInfo)
        {
            return new global::Fenlevan.Edge.GraphQL.ListCustomersResult(MapNonNullableIListCustomers_Customers(resultInfo.Customers));
        }

        throw new ArgumentException("ListCustomersResultInfo expected.");
    }

    private global::Fenlevan.Edge.GraphQL.IListCustomers_Customers MapNonNullableIListCustomers_Customers(CustomersConnectionData? data) => new global::Fenlevan.Edge.GraphQL.ListCustomers_Customers_CustomersConnection(
        (data ?? throw new ArgumentNullException()).Nodes?.Select(MapNonNullableIListCustomers_Customers_Nodes).ToList()!,
        MapNonNullableIListCustomers_Customers_PageInfo(data.PageInfo ?? throw new ArgumentNullException()));

    /// <summary>
    /// Both Id and Name are required, so one customer with a null Name fails the whole list.
    /// </summary>
    private global::Fenlevan.Edge.GraphQL.IListCustomers_Customers_Nodes MapNonNullableIListCustomers_Customers_Nodes(CustomerData data) => new global::Fenlevan.Edge.GraphQL.ListCustomers_Customers_Nodes_Customer(data.Id ?? throw new ArgumentNullException(), data.Name ?? throw new ArgumentNullException());

    private global::Fenlevan.Edge.GraphQL.IListCustomers_Customers_PageInfo MapNonNullableIListCustomers_Customers_PageInfo(PageInfoData data) => new global::Fenlevan.Edge.GraphQL.ListCustomers_Customers_PageInfo_PageInfo(data.HasNextPage ?? throw new ArgumentNullException(), data.EndCursor);

    object global::StrawberryShake.IOperationResultDataFactory.Create(global::StrawberryShake.IOperationResultDataInfo dataInfo, global::StrawberryShake.IEntityStoreSnapshot? snapshot) => Create(dataInfo, snapshot);
}

/// <summary>
/// Maps both the edges and the nodes of the connection. The same user can therefore be mapped twice
/// into two different result types: once under its edge and once in the node list.
/// </summary>
[global::System.CodeDom.Compiler.GeneratedCode("StrawberryShake", "15.1.4.0")]
public class ListUsersResultFactory : global::StrawberryShake.IOperationResultDataFactory<global::Fenlevan.Edge.GraphQL.ListUsersResult>
{
    global::System.Type global::StrawberryShake.IOperationResultDataFactory.ResultType => typeof(global::Fenlevan.Edge.GraphQL.IListUsersResult);

    public global::Fenlevan.Edge.GraphQL.ListUsersResult Create(global::StrawberryShake.IOperationResultDataInfo dataInfo, global::StrawberryShake.IEntityStoreSnapshot? snapshot = null)
    {
        if (dataInfo is ListUsersResultInfo resultInfo)
        {
            return new global::Fenlevan.Edge.GraphQL.ListUsersResult(MapNonNullableIListUsers_CustomerUsersForVehicle(resultInfo.CustomerUsersForVehicle));
        }

        throw new ArgumentException("ListUsersResultInfo expected.");
    }

    /// <summary>
    /// Edges and Nodes may each be null and are passed on as null, but PageInfo is required. Both
    /// lists are read from the same data after the single null check at the start.
    /// </summary>
    private global::Fenlevan.Edge.GraphQL.IListUsers_CustomerUsersForVehicle MapNonNullableIListUsers_CustomerUsersForVehicle(CustomerUsersForVehicleConnectionData? data) => new global::Fenlevan.Edge.GraphQL.ListUsers_CustomerUsersForVehicle_CustomerUsersForVehicleConnection(
        (data ?? throw new ArgumentNullException()).Edges?.Select(MapNonNullableIListUsers_CustomerUsersForVehicle_Edges).ToList()!,
        data.Nodes?.Select(MapNonNullableIListUsers_CustomerUsersForVehicle_Nodes).ToList()!,
        MapNonNullableIListUsers_CustomerUsersForVehicle_PageInfo(data.PageInfo ?? throw new ArgumentNullException()));

    /// <summary>
    /// An edge needs both a Cursor and a Node. An edge whose node is null throws here, even though
    /// the builder accepts it.
    /// </summary>
    private global::Fenlevan.Edge.GraphQL.IListUsers_CustomerUsersForVehicle_Edges MapNonNullableIListUsers_CustomerUsersForVehicle_Edges(CustomerUsersForVehicleEdgeData data) => new global::Fenlevan.Edge.GraphQL.ListUsers_CustomerUsersForVehicle_Edges_CustomerUsersForVehicleEdge(
        data.Cursor ?? throw new ArgumentNullException(), MapNonNullableIListUsers_CustomerUsersForVehicle_Edges_Node(data.Node ?? throw new ArgumentNullException()));

    /// <summary>
    /// Of the user fields, only UserName is required. FirstName, LastName and PinHash pass through
    /// as null when absent. The Nodes mapping below applies the same rule but targets a different
    /// result type.
    /// </summary>
    private global::Fenlevan.Edge.GraphQL.IListUsers_CustomerUsersForVehicle_Edges_Node MapNonNullableIListUsers_CustomerUsersForVehicle_Edges_Node(UserData data) => new global::Fenlevan.Edge.GraphQL.ListUsers_CustomerUsersForVehicle_Edges_Node_User(data.FirstName, data.LastName, data.PinHash, data.UserName ?? throw new ArgumentNullException());

    private global::Fenlevan.Edge.GraphQL.IListUsers_CustomerUsersForVehicle_Nodes MapNonNullableIListUsers_CustomerUsersForVehicle_Nodes(UserData data) => new global::Fenlevan.Edge.GraphQL.ListUsers_CustomerUsersForVehicle_Nodes_User(data.FirstName, data.LastName, data.PinHash, data.UserName ?? throw new ArgumentNullException());

    /// <summary>
    /// This is the only page-info mapping that also requires HasPreviousPage; StartCursor and
    /// EndCursor stay optional. The argument order starts with EndCursor, unlike the ListSites page
    /// info, and must follow this type's constructor.
    /// </summary>
    private global::Fenlevan.Edge.GraphQL.IListUsers_CustomerUsersForVehicle_PageInfo MapNonNullableIListUsers_CustomerUsersForVehicle_PageInfo(PageInfoData data) => new global::Fenlevan.Edge.GraphQL.ListUsers_CustomerUsersForVehicle_PageInfo_PageInfo(
        data.EndCursor, data.HasNextPage ?? throw new ArgumentNullException(), data.HasPreviousPage ?? throw new ArgumentNullException(), data.StartCursor);

    object global::StrawberryShake.IOperationResultDataFactory.Create(global::StrawberryShake.IOperationResultDataInfo dataInfo, global::StrawberryShake.IEntityStoreSnapshot? snapshot) => Create(dataInfo, snapshot);
}

/// <summary>
/// Each vehicle type carries an asset bundle that holds two storage objects, a thumbnail and a
/// bundle.
/// </summary>
[global::System.CodeDom.Compiler.GeneratedCode("StrawberryShake", "15.1.4.0")]
public class ListVehicleTypesResultFactory : global::StrawberryShake.IOperationResultDataFactory<global::Fenlevan.Edge.GraphQL.ListVehicleTypesResult>
{
    global::System.Type global::StrawberryShake.IOperationResultDataFactory.ResultType => typeof(global::Fenlevan.Edge.GraphQL.IListVehicleTypesResult);

    public global::Fenlevan.Edge.GraphQL.ListVehicleTypesResult Create(global::StrawberryShake.IOperationResultDataInfo dataInfo, global::StrawberryShake.IEntityStoreSnapshot? snapshot = null)
    {
        if (dataInfo is ListVehicleTypesResultInfo resultInfo)
        {
            return new global::Fenlevan.Edge.GraphQL.ListVehicleTypesResult(MapNonNullableIListVehicleTypes_VehicleTypes(resultInfo.VehicleTypes));
        }

        throw new ArgumentException("ListVehicleTypesResultInfo expected.");
    }

    private global::Fenlevan.Edge.GraphQL.IListVehicleTypes_VehicleTypes MapNonNullableIListVehicleTypes_VehicleTypes(VehicleTypesConnectionData? data) => new global::Fenlevan.Edge.GraphQL.ListVehicleTypes_VehicleTypes_VehicleTypesConnection(
        (data ?? throw new ArgumentNullException()).Nodes?.Select(MapNonNullableIListVehicleTypes_VehicleTypes_Nodes).ToList()!,
        MapNonNullableIListVehicleTypes_VehicleTypes_PageInfo(data.PageInfo ?? throw new ArgumentNullException()));

    /// <summary>
    /// Description is optional. Id, Name and AssetBundle are required.
    /// </summary>
    private global::Fenlevan.Edge.GraphQL.IListVehicleTypes_VehicleTypes_Nodes MapNonNullableIListVehicleTypes_VehicleTypes_Nodes(VehicleTypeData data) => new global::Fenlevan.Edge.GraphQL.ListVehicleTypes_VehicleTypes_Nodes_VehicleType(
        data.Description, data.Id ?? throw new ArgumentNullException(), data.Name ?? throw new ArgumentNullException(), MapNonNullableIListVehicleTypes_VehicleTypes_Nodes_AssetBundle(data.AssetBundle ?? throw new ArgumentNullException()));

    /// <summary>
    /// This use of AssetBundleData requires Name and Thumbnail and does not read Type, the opposite
    /// of the site mappings above.
    /// </summary>
    private global::Fenlevan.Edge.GraphQL.IListVehicleTypes_VehicleTypes_Nodes_AssetBundle MapNonNullableIListVehicleTypes_VehicleTypes_Nodes_AssetBundle(AssetBundleData data) => new global::Fenlevan.Edge.GraphQL.ListVehicleTypes_VehicleTypes_Nodes_AssetBundle_AssetBundle(
        data.Id ?? throw new ArgumentNullException(),
        data.Name ?? throw new ArgumentNullException(),
        MapNonNullableIListVehicleTypes_VehicleTypes_Nodes_AssetBundle_Thumbnail(data.Thumbnail ?? throw new ArgumentNullException()),
        MapNonNullableIListVehicleTypes_VehicleTypes_Nodes_AssetBundle_Bundle(data.Bundle ?? throw new ArgumentNullException()));

    /// <summary>
    /// Thumbnail and Bundle follow the same StorageObjectData rule, Url required and the rest
    /// optional, but each maps into its own result type.
    /// </summary>
    private global::Fenlevan.Edge.GraphQL.IListVehicleTypes_VehicleTypes_Nodes_AssetBundle_Thumbnail MapNonNullableIListVehicleTypes_VehicleTypes_Nodes_AssetBundle_Thumbnail(StorageObjectData data) => new global::Fenlevan.Edge.GraphQL.ListVehicleTypes_VehicleTypes_Nodes_AssetBundle_Thumbnail_StorageObject(
        data.ContentLength, data.ContentType, data.ETag, data.Url ?? throw new ArgumentNullException());

    private global::Fenlevan.Edge.GraphQL.IListVehicleTypes_VehicleTypes_Nodes_AssetBundle_Bundle MapNonNullableIListVehicleTypes_VehicleTypes_Nodes_AssetBundle_Bundle(StorageObjectData data) => new global::Fenlevan.Edge.GraphQL.ListVehicleTypes_VehicleTypes_Nodes_AssetBundle_Bundle_StorageObject(
        data.ContentLength, data.ContentType, data.ETag, data.Url ?? throw new ArgumentNullException());

    private global::Fenlevan.Edge.GraphQL.IListVehicleTypes_VehicleTypes_PageInfo MapNonNullableIListVehicleTypes_VehicleTypes_PageInfo(PageInfoData data) => new global::Fenlevan.Edge.GraphQL.ListVehicleTypes_VehicleTypes_PageInfo_PageInfo(data.HasNextPage ?? throw new ArgumentNullException(), data.EndCursor);

    object global::StrawberryShake.IOperationResultDataFactory.Create(global::StrawberryShake.IOperationResultDataInfo dataInfo, global::StrawberryShake.IEntityStoreSnapshot? snapshot) => Create(dataInfo, snapshot);
}

/// <summary>
/// Each voxel feature is a flat record of scalars with no nested objects, listed with page info.
/// </summary>
[global::System.CodeDom.Compiler.GeneratedCode("StrawberryShake", "15.1.4.0")]
public class ListSiteVoxelFeaturesResultFactory : global::StrawberryShake.IOperationResultDataFactory<global::Fenlevan.Edge.GraphQL.ListSiteVoxelFeaturesResult>
{
    global::System.Type global::StrawberryShake.IOperationResultDataFactory.ResultType => typeof(global::Fenlevan.Edge.GraphQL.IListSiteVoxelFeaturesResult);

    public global::Fenlevan.Edge.GraphQL.ListSiteVoxelFeaturesResult Create(global::StrawberryShake.IOperationResultDataInfo dataInfo, global::StrawberryShake.IEntityStoreSnapshot? snapshot = null)
    {
        if (dataInfo is ListSiteVoxelFeaturesResultInfo resultInfo)
        {
            return new global::Fenlevan.Edge.GraphQL.ListSiteVoxelFeaturesResult(MapNonNullableIListSiteVoxelFeatures_SiteVoxelFeatures(resultInfo.SiteVoxelFeatures));
        }

        throw new ArgumentException("ListSiteVoxelFeaturesResultInfo expected.");
    }

    private global::Fenlevan.Edge.GraphQL.IListSiteVoxelFeatures_SiteVoxelFeatures MapNonNullableIListSiteVoxelFeatures_SiteVoxelFeatures(SiteVoxelFeaturesConnectionData? data) => new global::Fenlevan.Edge.GraphQL.ListSiteVoxelFeatures_SiteVoxelFeatures_SiteVoxelFeaturesConnection(
        (data ?? throw new ArgumentNullException()).Nodes?.Select(MapNonNullableIListSiteVoxelFeatures_SiteVoxelFeatures_Nodes).ToList()!,
        MapNonNullableIListSiteVoxelFeatures_SiteVoxelFeatures_PageInfo(data.PageInfo ?? throw new ArgumentNullException()));

    /// <summary>
    /// All eight feature fields are required, including Descriptor and IsDeleted, so one feature
    /// with any null fails the whole page. Descriptor is passed on as the list itself; its elements
    /// are not checked here.
    /// </summary>
    private global::Fenlevan.Edge.GraphQL.IListSiteVoxelFeatures_SiteVoxelFeatures_Nodes MapNonNullableIListSiteVoxelFeatures_SiteVoxelFeatures_Nodes(VoxelFeatureData data) => new global::Fenlevan.Edge.GraphQL.ListSiteVoxelFeatures_SiteVoxelFeatures_Nodes_VoxelFeature(
        data.Descriptor ?? throw new ArgumentNullException(),
        data.IsDeleted ?? throw new ArgumentNullException(),
        data.ObserverHeading ?? throw new ArgumentNullException(),
        data.Score ?? throw new ArgumentNullException(),
        data.Timestamp ?? throw new ArgumentNullException(),
        data.X ?? throw new ArgumentNullException(),
        data.Y ?? throw new ArgumentNullException(),
        data.Z ?? throw new ArgumentNullException());

    /// <summary>
    /// EndCursor comes first and HasNextPage second. This positional order differs from the
    /// ListSites page info and must follow this result type's constructor.
    /// </summary>
    private global::Fenlevan.Edge.GraphQL.IListSiteVoxelFeatures_SiteVoxelFeatures_PageInfo MapNonNullableIListSiteVoxelFeatures_SiteVoxelFeatures_PageInfo(PageInfoData data) => new global::Fenlevan.Edge.GraphQL.ListSiteVoxelFeatures_SiteVoxelFeatures_PageInfo_PageInfo(data.EndCursor, data.HasNextPage ?? throw new ArgumentNullException());

    object global::StrawberryShake.IOperationResultDataFactory.Create(global::StrawberryShake.IOperationResultDataInfo dataInfo, global::StrawberryShake.IEntityStoreSnapshot? snapshot) => Create(dataInfo, snapshot);
}
