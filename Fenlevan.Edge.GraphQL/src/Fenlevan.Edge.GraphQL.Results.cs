#nullable enable

namespace Fenlevan.Edge.GraphQL;

// RegisterVehicle
[global::System.CodeDom.Compiler.GeneratedCode("StrawberryShake", "15.1.4.0")]
public partial record RegisterVehicleResult(IRegisterVehicle_RegisterVehicle RegisterVehicle) : IRegisterVehicleResult;

[global::System.CodeDom.Compiler.GeneratedCode("StrawberryShake", "15.1.4.0")]
public partial record RegisterVehicle_RegisterVehicle_ResultOfHubRegistrationResult(IRegisterVehicle_RegisterVehicle_Value Value, global::System.Collections.Generic.IReadOnlyList<IRegisterVehicle_RegisterVehicle_Errors> Errors) : IRegisterVehicle_RegisterVehicle;

[global::System.CodeDom.Compiler.GeneratedCode("StrawberryShake", "15.1.4.0")]
public partial record RegisterVehicle_RegisterVehicle_Value_HubRegistrationResult(string? ClientId, string? ClientSecret) : IRegisterVehicle_RegisterVehicle_Value;

[global::System.CodeDom.Compiler.GeneratedCode("StrawberryShake", "15.1.4.0")]
public partial record RegisterVehicle_RegisterVehicle_Errors_Error(string Code, string Message) : IRegisterVehicle_RegisterVehicle_Errors;

// SaveVehicleEvents
[global::System.CodeDom.Compiler.GeneratedCode("StrawberryShake", "15.1.4.0")]
public partial record SaveVehicleEventsResult(ISaveVehicleEvents_SaveVehicleEvents SaveVehicleEvents) : ISaveVehicleEventsResult;

[global::System.CodeDom.Compiler.GeneratedCode("StrawberryShake", "15.1.4.0")]
public partial record SaveVehicleEvents_SaveVehicleEvents_Result(global::System.Collections.Generic.IReadOnlyList<ISaveVehicleEvents_SaveVehicleEvents_Errors> Errors) : ISaveVehicleEvents_SaveVehicleEvents;

[global::System.CodeDom.Compiler.GeneratedCode("StrawberryShake", "15.1.4.0")]
public partial record SaveVehicleEvents_SaveVehicleEvents_Errors_Error(string Code, string Message) : ISaveVehicleEvents_SaveVehicleEvents_Errors;

// SaveVehicleTelemetry
[global::System.CodeDom.Compiler.GeneratedCode("StrawberryShake", "15.1.4.0")]
public partial record SaveVehicleTelemetryResult(ISaveVehicleTelemetry_SaveVehicleTelemetry SaveVehicleTelemetry) : ISaveVehicleTelemetryResult;

[global::System.CodeDom.Compiler.GeneratedCode("StrawberryShake", "15.1.4.0")]
public partial record SaveVehicleTelemetry_SaveVehicleTelemetry_Result(global::System.Collections.Generic.IReadOnlyList<ISaveVehicleTelemetry_SaveVehicleTelemetry_Errors> Errors) : ISaveVehicleTelemetry_SaveVehicleTelemetry;

[global::System.CodeDom.Compiler.GeneratedCode("StrawberryShake", "15.1.4.0")]
public partial record SaveVehicleTelemetry_SaveVehicleTelemetry_Errors_Error(string Code, string Message) : ISaveVehicleTelemetry_SaveVehicleTelemetry_Errors;

// SaveVoxelMapFeatures
[global::System.CodeDom.Compiler.GeneratedCode("StrawberryShake", "15.1.4.0")]
public partial record SaveVoxelMapFeaturesResult(ISaveVoxelMapFeatures_SaveVoxelMapFeatures SaveVoxelMapFeatures) : ISaveVoxelMapFeaturesResult;

[global::System.CodeDom.Compiler.GeneratedCode("StrawberryShake", "15.1.4.0")]
public partial record SaveVoxelMapFeatures_SaveVoxelMapFeatures_Result(global::System.Collections.Generic.IReadOnlyList<ISaveVoxelMapFeatures_SaveVoxelMapFeatures_Errors> Errors) : ISaveVoxelMapFeatures_SaveVoxelMapFeatures;

[global::System.CodeDom.Compiler.GeneratedCode("StrawberryShake", "15.1.4.0")]
public partial record SaveVoxelMapFeatures_SaveVoxelMapFeatures_Errors_Error(string Code, string Message) : ISaveVoxelMapFeatures_SaveVoxelMapFeatures_Errors;

// UpdateVehicle
[global::System.CodeDom.Compiler.GeneratedCode("StrawberryShake", "15.1.4.0")]
public partial record UpdateVehicleResult(IUpdateVehicle_UpdateVehicle UpdateVehicle) : IUpdateVehicleResult;

[global::System.CodeDom.Compiler.GeneratedCode("StrawberryShake", "15.1.4.0")]
public partial record UpdateVehicle_UpdateVehicle_Result(global::System.Collections.Generic.IReadOnlyList<IUpdateVehicle_UpdateVehicle_Errors> Errors) : IUpdateVehicle_UpdateVehicle;

[global::System.CodeDom.Compiler.GeneratedCode("StrawberryShake", "15.1.4.0")]
public partial record UpdateVehicle_UpdateVehicle_Errors_Error(string Code, string Message) : IUpdateVehicle_UpdateVehicle_Errors;

// GetSite
[global::System.CodeDom.Compiler.GeneratedCode("StrawberryShake", "15.1.4.0")]
public partial record GetSiteResult(IGetSite_Sites Sites) : IGetSiteResult;

[global::System.CodeDom.Compiler.GeneratedCode("StrawberryShake", "15.1.4.0")]
public partial record GetSite_Sites_SitesConnection(global::System.Collections.Generic.IReadOnlyList<IGetSite_Sites_Nodes> Nodes) : IGetSite_Sites;

[global::System.CodeDom.Compiler.GeneratedCode("StrawberryShake", "15.1.4.0")]
public partial record GetSite_Sites_Nodes_Site(global::System.Guid Id, string Name, IGetSite_Sites_Nodes_AssetBundle AssetBundle, global::System.Collections.Generic.IReadOnlyList<IGetSite_Sites_Nodes_VoxelMaps> VoxelMaps) : IGetSite_Sites_Nodes;

[global::System.CodeDom.Compiler.GeneratedCode("StrawberryShake", "15.1.4.0")]
public partial record GetSite_Sites_Nodes_AssetBundle_AssetBundle(global::System.Guid Id, global::Fenlevan.Edge.GraphQL.AssetBundleType Type, IGetSite_Sites_Nodes_AssetBundle_Bundle Bundle) : IGetSite_Sites_Nodes_AssetBundle;

[global::System.CodeDom.Compiler.GeneratedCode("StrawberryShake", "15.1.4.0")]
public partial record GetSite_Sites_Nodes_AssetBundle_Bundle_StorageObject(long? ContentLength, string? ContentType, string? ETag, string Url) : IGetSite_Sites_Nodes_AssetBundle_Bundle;

[global::System.CodeDom.Compiler.GeneratedCode("StrawberryShake", "15.1.4.0")]
public partial record GetSite_Sites_Nodes_VoxelMaps_VoxelMap(decimal DimensionResolution, decimal HeadingResolution, int Id, global::System.TimeSpan DeleteThreshold) : IGetSite_Sites_Nodes_VoxelMaps;

// ListSites
[global::System.CodeDom.Compiler.GeneratedCode("StrawberryShake", "15.1.4.0")]
public partial record ListSitesResult(IListSites_Sites Sites) : IListSitesResult;

[global::System.CodeDom.Compiler.GeneratedCode("StrawberryShake", "15.1.4.0")]
public partial record ListSites_Sites_SitesConnection(global::System.Collections.Generic.IReadOnlyList<IListSites_Sites_Nodes> Nodes, IListSites_Sites_PageInfo PageInfo) : IListSites_Sites;

[global::System.CodeDom.Compiler.GeneratedCode("StrawberryShake", "15.1.4.0")]
public partial record ListSites_Sites_Nodes_Site(global::System.Guid Id, string Name, IListSites_Sites_Nodes_AssetBundle AssetBundle, global::System.Collections.Generic.IReadOnlyList<IListSites_Sites_Nodes_VoxelMaps> VoxelMaps) : IListSites_Sites_Nodes;

[global::System.CodeDom.Compiler.GeneratedCode("StrawberryShake", "15.1.4.0")]
public partial record ListSites_Sites_Nodes_AssetBundle_AssetBundle(global::System.Guid Id, global::Fenlevan.Edge.GraphQL.AssetBundleType Type, IListSites_Sites_Nodes_AssetBundle_Bundle Bundle) : IListSites_Sites_Nodes_AssetBundle;

[global::System.CodeDom.Compiler.GeneratedCode("StrawberryShake", "15.1.4.0")]
public partial record ListSites_Sites_Nodes_AssetBundle_Bundle_StorageObject(long? ContentLength, string? ContentType, string? ETag, string Url) : IListSites_Sites_Nodes_AssetBundle_Bundle;

[global::System.CodeDom.Compiler.GeneratedCode("StrawberryShake", "15.1.4.0")]
public partial record ListSites_Sites_Nodes_VoxelMaps_VoxelMap(decimal DimensionResolution, decimal HeadingResolution, int Id, global::System.TimeSpan DeleteThreshold) : IListSites_Sites_Nodes_VoxelMaps;

[global::System.CodeDom.Compiler.GeneratedCode("StrawberryShake", "15.1.4.0")]
public partial record ListSites_Sites_PageInfo_PageInfo(bool HasNextPage, string? EndCursor) : IListSites_Sites_PageInfo;

// ListCustomers
[global::System.CodeDom.Compiler.GeneratedCode("StrawberryShake", "15.1.4.0")]
public partial record ListCustomersResult(IListCustomers_Customers Customers) : IListCustomersResult;

[global::System.CodeDom.Compiler.GeneratedCode("StrawberryShake", "15.1.4.0")]
public partial record ListCustomers_Customers_CustomersConnection(global::System.Collections.Generic.IReadOnlyList<IListCustomers_Customers_Nodes> Nodes, IListCustomers_Customers_PageInfo PageInfo) : IListCustomers_Customers;

[global::System.CodeDom.Compiler.GeneratedCode("StrawberryShake", "15.1.4.0")]
public partial record ListCustomers_Customers_Nodes_Customer(global::System.Guid Id, string Name) : IListCustomers_Customers_Nodes;

[global::System.CodeDom.Compiler.GeneratedCode("StrawberryShake", "15.1.4.0")]
public partial record ListCustomers_Customers_PageInfo_PageInfo(bool HasNextPage, string? EndCursor) : IListCustomers_Customers_PageInfo;

// ListUsers
[global::System.CodeDom.Compiler.GeneratedCode("StrawberryShake", "15.1.4.0")]
public partial record ListUsersResult(IListUsers_CustomerUsersForVehicle CustomerUsersForVehicle) : IListUsersResult;

[global::System.CodeDom.Compiler.GeneratedCode("StrawberryShake", "15.1.4.0")]
public partial record ListUsers_CustomerUsersForVehicle_CustomerUsersForVehicleConnection(global::System.Collections.Generic.IReadOnlyList<IListUsers_CustomerUsersForVehicle_Edges> Edges, global::System.Collections.Generic.IReadOnlyList<IListUsers_CustomerUsersForVehicle_Nodes> Nodes, IListUsers_CustomerUsersForVehicle_PageInfo PageInfo) : IListUsers_CustomerUsersForVehicle;

[global::System.CodeDom.Compiler.GeneratedCode("StrawberryShake", "15.1.4.0")]
public partial record ListUsers_CustomerUsersForVehicle_Edges_CustomerUsersForVehicleEdge(string Cursor, IListUsers_CustomerUsersForVehicle_Edges_Node Node) : IListUsers_CustomerUsersForVehicle_Edges;

[global::System.CodeDom.Compiler.GeneratedCode("StrawberryShake", "15.1.4.0")]
public partial record ListUsers_CustomerUsersForVehicle_Edges_Node_User(string? FirstName, string? LastName, string? PinHash, string UserName) : IListUsers_CustomerUsersForVehicle_Edges_Node;

[global::System.CodeDom.Compiler.GeneratedCode("StrawberryShake", "15.1.4.0")]
public partial record ListUsers_CustomerUsersForVehicle_Nodes_User(string? FirstName, string? LastName, string? PinHash, string UserName) : IListUsers_CustomerUsersForVehicle_Nodes;

[global::System.CodeDom.Compiler.GeneratedCode("StrawberryShake", "15.1.4.0")]
public partial record ListUsers_CustomerUsersForVehicle_PageInfo_PageInfo(string? EndCursor, bool HasNextPage, bool HasPreviousPage, string? StartCursor) : IListUsers_CustomerUsersForVehicle_PageInfo;

// ListVehicleTypes
[global::System.CodeDom.Compiler.GeneratedCode("StrawberryShake", "15.1.4.0")]
public partial record ListVehicleTypesResult(IListVehicleTypes_VehicleTypes VehicleTypes) : IListVehicleTypesResult;

[global::System.CodeDom.Compiler.GeneratedCode("StrawberryShake", "15.1.4.0")]
public partial record ListVehicleTypes_VehicleTypes_VehicleTypesConnection(global::System.Collections.Generic.IReadOnlyList<IListVehicleTypes_VehicleTypes_Nodes> Nodes, IListVehicleTypes_VehicleTypes_PageInfo PageInfo) : IListVehicleTypes_VehicleTypes;

[global::System.CodeDom.Compiler.GeneratedCode("StrawberryShake", "15.1.4.0")]
public partial record ListVehicleTypes_VehicleTypes_Nodes_VehicleType(string? Description, global::System.Guid Id, string Name, IListVehicleTypes_VehicleTypes_Nodes_AssetBundle AssetBundle) : IListVehicleTypes_VehicleTypes_Nodes;

[global::System.CodeDom.Compiler.GeneratedCode("StrawberryShake", "15.1.4.0")]
public partial record ListVehicleTypes_VehicleTypes_Nodes_AssetBundle_AssetBundle(global::System.Guid Id, string Name, IListVehicleTypes_VehicleTypes_Nodes_AssetBundle_Thumbnail Thumbnail, IListVehicleTypes_VehicleTypes_Nodes_AssetBundle_Bundle Bundle) : IListVehicleTypes_VehicleTypes_Nodes_AssetBundle;

[global::System.CodeDom.Compiler.GeneratedCode("StrawberryShake", "15.1.4.0")]
public partial record ListVehicleTypes_VehicleTypes_Nodes_AssetBundle_Thumbnail_StorageObject(long? ContentLength, string? ContentType, string? ETag, string Url) : IListVehicleTypes_VehicleTypes_Nodes_AssetBundle_Thumbnail;

[global::System.CodeDom.Compiler.GeneratedCode("StrawberryShake", "15.1.4.0")]
public partial record ListVehicleTypes_VehicleTypes_Nodes_AssetBundle_Bundle_StorageObject(long? ContentLength, string? ContentType, string? ETag, string Url) : IListVehicleTypes_VehicleTypes_Nodes_AssetBundle_Bundle;

[global::System.CodeDom.Compiler.GeneratedCode("StrawberryShake", "15.1.4.0")]
public partial record ListVehicleTypes_VehicleTypes_PageInfo_PageInfo(bool HasNextPage, string? EndCursor) : IListVehicleTypes_VehicleTypes_PageInfo;

// ListSiteVoxelFeatures
[global::System.CodeDom.Compiler.GeneratedCode("StrawberryShake", "15.1.4.0")]
public partial record ListSiteVoxelFeaturesResult(IListSiteVoxelFeatures_SiteVoxelFeatures SiteVoxelFeatures) : IListSiteVoxelFeaturesResult;

[global::System.CodeDom.Compiler.GeneratedCode("StrawberryShake", "15.1.4.0")]
public partial record ListSiteVoxelFeatures_SiteVoxelFeatures_SiteVoxelFeaturesConnection(global::System.Collections.Generic.IReadOnlyList<IListSiteVoxelFeatures_SiteVoxelFeatures_Nodes> Nodes, IListSiteVoxelFeatures_SiteVoxelFeatures_PageInfo PageInfo) : IListSiteVoxelFeatures_SiteVoxelFeatures;

[global::System.CodeDom.Compiler.GeneratedCode("StrawberryShake", "15.1.4.0")]
public partial record ListSiteVoxelFeatures_SiteVoxelFeatures_Nodes_VoxelFeature(global::System.Collections.Generic.IReadOnlyList<double> Descriptor, bool IsDeleted, decimal ObserverHeading, decimal Score, global::System.DateTime Timestamp, decimal X, decimal Y, decimal Z) : IListSiteVoxelFeatures_SiteVoxelFeatures_Nodes;

[global::System.CodeDom.Compiler.GeneratedCode("StrawberryShake", "15.1.4.0")]
public partial record ListSiteVoxelFeatures_SiteVoxelFeatures_PageInfo_PageInfo(string? EndCursor, bool HasNextPage) : IListSiteVoxelFeatures_SiteVoxelFeatures_PageInfo;
