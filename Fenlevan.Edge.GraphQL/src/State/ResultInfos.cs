/*
 * Each class wraps the root field of one GraphQL operation's response as a StrawberryShake
 * IOperationResultDataInfo. A result factory tests for the exact info class and reads its property
 * to build the public result; SaveVehicleTelemetryResultFactory, for example, reads
 * SaveVehicleTelemetry. No class here reports any store entities. EntityIds is always empty,
 * Version is always 0, and WithVersion discards its argument and returns a fresh info that holds
 * the same data object.
 */
#nullable enable

using System;
using System.Collections.Generic;
using StrawberryShake;

namespace Fenlevan.Edge.GraphQL.State;

[global::System.CodeDom.Compiler.GeneratedCode("StrawberryShake", "15.1.4.0")]
public class SaveVehicleEventsResultInfo : global::StrawberryShake.IOperationResultDataInfo
{
    /// <summary>
    /// The mutation infos take non-nullable ResultData, while the query infos below take connection
    /// data that may be null.
    /// </summary>
    public SaveVehicleEventsResultInfo(ResultData saveVehicleEvents)
    {
        SaveVehicleEvents = saveVehicleEvents;
    }

    public ResultData SaveVehicleEvents { get; }

    /// <summary>
    /// Because no entity IDs are reported, this result is not tied to any entity in the store.
    /// </summary>
    public IReadOnlyCollection<global::StrawberryShake.EntityId> EntityIds => Array.Empty<global::StrawberryShake.EntityId>();

    /// <summary>
    /// Fixed at 0, whatever version is passed to WithVersion.
    /// </summary>
    public ulong Version => 0;

    /// <summary>
    /// The copy receives the same ResultData reference, not a clone, and its Version stays 0; for
    /// example, WithVersion(7).Version is 0.
    /// </summary>
    public global::StrawberryShake.IOperationResultDataInfo WithVersion(ulong version) => new SaveVehicleEventsResultInfo(SaveVehicleEvents);
}

[global::System.CodeDom.Compiler.GeneratedCode("StrawberryShake", "15.1.4.0")]
public class SaveVehicleTelemetryResultInfo : global::StrawberryShake.IOperationResultDataInfo
{
    public SaveVehicleTelemetryResultInfo(ResultData saveVehicleTelemetry)
    {
        // SaveVehicleTelemetryResultFactory reads this back and throws NotSupportedException
        // unless its __typename is "Result".
        SaveVehicleTelemetry = saveVehicleTelemetry;
    }

    public ResultData SaveVehicleTelemetry { get; }

    public IReadOnlyCollection<global::StrawberryShake.EntityId> EntityIds => Array.Empty<global::StrawberryShake.EntityId>();

    public ulong Version => 0;

    public global::StrawberryShake.IOperationResultDataInfo WithVersion(ulong version) => new SaveVehicleTelemetryResultInfo(SaveVehicleTelemetry);
}

[global::System.CodeDom.Compiler.GeneratedCode("StrawberryShake", "15.1.4.0")]
public class SaveVoxelMapFeaturesResultInfo : global::StrawberryShake.IOperationResultDataInfo
{
    public SaveVoxelMapFeaturesResultInfo(ResultData saveVoxelMapFeatures)
    {
        // SaveVoxelMapFeaturesResultFactory maps this value in the same way.
        SaveVoxelMapFeatures = saveVoxelMapFeatures;
    }

    public ResultData SaveVoxelMapFeatures { get; }

    public IReadOnlyCollection<global::StrawberryShake.EntityId> EntityIds => Array.Empty<global::StrawberryShake.EntityId>();

    public ulong Version => 0;

    public global::StrawberryShake.IOperationResultDataInfo WithVersion(ulong version) => new SaveVoxelMapFeaturesResultInfo(SaveVoxelMapFeatures);
}

[global::System.CodeDom.Compiler.GeneratedCode("StrawberryShake", "15.1.4.0")]
public class UpdateVehicleResultInfo : global::StrawberryShake.IOperationResultDataInfo
{
    public UpdateVehicleResultInfo(ResultData updateVehicle)
    {
        // UpdateVehicleResultFactory maps this value in the same way.
        UpdateVehicle = updateVehicle;
    }

    public ResultData UpdateVehicle { get; }

    public IReadOnlyCollection<global::StrawberryShake.EntityId> EntityIds => Array.Empty<global::StrawberryShake.EntityId>();

    public ulong Version => 0;

    public global::StrawberryShake.IOperationResultDataInfo WithVersion(ulong version) => new UpdateVehicleResultInfo(UpdateVehicle);
}

[global::System.CodeDom.Compiler.GeneratedCode("StrawberryShake", "15.1.4.0")]
public class GetSiteResultInfo : global::StrawberryShake.IOperationResultDataInfo
{
    /// <summary>
    /// This info holds the same SitesConnectionData type as ListSitesResultInfo, so only the class
    /// tells a factory which operation it belongs to.
    /// </summary>
    public GetSiteResultInfo(SitesConnectionData? sites)
    {
        Sites = sites;
    }

    public SitesConnectionData? Sites { get; }

    public IReadOnlyCollection<global::StrawberryShake.EntityId> EntityIds => Array.Empty<global::StrawberryShake.EntityId>();

    public ulong Version => 0;

    /// <summary>
    /// A null Sites stays null in the copy.
    /// </summary>
    public global::StrawberryShake.IOperationResultDataInfo WithVersion(ulong version) => new GetSiteResultInfo(Sites);
}

[global::System.CodeDom.Compiler.GeneratedCode("StrawberryShake", "15.1.4.0")]
public class ListSitesResultInfo : global::StrawberryShake.IOperationResultDataInfo
{
    public ListSitesResultInfo(SitesConnectionData? sites)
    {
        Sites = sites;
    }

    public SitesConnectionData? Sites { get; }

    public IReadOnlyCollection<global::StrawberryShake.EntityId> EntityIds => Array.Empty<global::StrawberryShake.EntityId>();

    public ulong Version => 0;

    public global::StrawberryShake.IOperationResultDataInfo WithVersion(ulong version) => new ListSitesResultInfo(Sites);
}

[global::System.CodeDom.Compiler.GeneratedCode("StrawberryShake", "15.1.4.0")]
public class ListCustomersResultInfo : global::StrawberryShake.IOperationResultDataInfo
{
    /// <summary>
    /// The value is nullable: a null customers field is kept as null, not replaced by an empty
    /// connection.
    /// </summary>
    public ListCustomersResultInfo(CustomersConnectionData? customers)
    {
        Customers = customers;
    }

    public CustomersConnectionData? Customers { get; }

    public IReadOnlyCollection<global::StrawberryShake.EntityId> EntityIds => Array.Empty<global::StrawberryShake.EntityId>();

    public ulong Version => 0;

    public global::StrawberryShake.IOperationResultDataInfo WithVersion(ulong version) => new ListCustomersResultInfo(Customers);
}

[global::System.CodeDom.Compiler.GeneratedCode("StrawberryShake", "15.1.4.0")]
public class ListUsersResultInfo : global::StrawberryShake.IOperationResultDataInfo
{
    /// <summary>
    /// The property is named after the response field customerUsersForVehicle, not after the class.
    /// </summary>
    public ListUsersResultInfo(CustomerUsersForVehicleConnectionData? customerUsersForVehicle)
    {
        CustomerUsersForVehicle = customerUsersForVehicle;
    }

    public CustomerUsersForVehicleConnectionData? CustomerUsersForVehicle { get; }

    public IReadOnlyCollection<global::StrawberryShake.EntityId> EntityIds => Array.Empty<global::StrawberryShake.EntityId>();

    public ulong Version => 0;

    public global::StrawberryShake.IOperationResultDataInfo WithVersion(ulong version) => new ListUsersResultInfo(CustomerUsersForVehicle);
}

[global::System.CodeDom.Compiler.GeneratedCode("StrawberryShake", "15.1.4.0")]
public class ListVehicleTypesResultInfo : global::StrawberryShake.IOperationResultDataInfo
{
    /// <summary>
    /// The same rules apply here: the value may be null, no entities are reported and Version is 0.
    /// </summary>
    public ListVehicleTypesResultInfo(VehicleTypesConnectionData? vehicleTypes)
    {
        VehicleTypes = vehicleTypes;
    }

    public VehicleTypesConnectionData? VehicleTypes { get; }

    public IReadOnlyCollection<global::StrawberryShake.EntityId> EntityIds => Array.Empty<global::StrawberryShake.EntityId>();

    public ulong Version => 0;

    public global::StrawberryShake.IOperationResultDataInfo WithVersion(ulong version) => new ListVehicleTypesResultInfo(VehicleTypes);
}

[global::System.CodeDom.Compiler.GeneratedCode("StrawberryShake", "15.1.4.0")]
public class ListSiteVoxelFeaturesResultInfo : global::StrawberryShake.IOperationResultDataInfo
{
    public ListSiteVoxelFeaturesResultInfo(SiteVoxelFeaturesConnectionData? siteVoxelFeatures)
    {
        // Whatever SiteVoxelFeaturesConnectionData is passed in, null included, is stored
        // unchanged.
        SiteVoxelFeatures = siteVoxelFeatures;
    }

    public SiteVoxelFeaturesConnectionData? SiteVoxelFeatures { get; }

    public IReadOnlyCollection<global::StrawberryShake.EntityId> EntityIds => Array.Empty<global::StrawberryShake.EntityId>();

    public ulong Version => 0;

    public global::StrawberryShake.IOperationResultDataInfo WithVersion(ulong version) => new ListSiteVoxelFeaturesResultInfo(SiteVoxelFeatures);
}
