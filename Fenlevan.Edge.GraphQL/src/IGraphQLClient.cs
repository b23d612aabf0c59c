using System.CodeDom.Compiler;

namespace Fenlevan.Edge.GraphQL;

[GeneratedCode("StrawberryShake", "15.1.4.0")]
public interface IGraphQLClient
{
    IRegisterVehicleMutation RegisterVehicle { get; }

    ISaveVehicleEventsMutation SaveVehicleEvents { get; }

    ISaveVehicleTelemetryMutation SaveVehicleTelemetry { get; }

    ISaveVoxelMapFeaturesMutation SaveVoxelMapFeatures { get; }

    IUpdateVehicleMutation UpdateVehicle { get; }

    IGetSiteQuery GetSite { get; }

    IListCustomersQuery ListCustomers { get; }

    IListSitesQuery ListSites { get; }

    IListSiteVoxelFeaturesQuery ListSiteVoxelFeatures { get; }

    IListUsersQuery ListUsers { get; }

    IListVehicleTypesQuery ListVehicleTypes { get; }
}
