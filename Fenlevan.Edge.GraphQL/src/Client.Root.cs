/*
 * GraphQLClient gathers eleven GraphQL operation objects, five mutations and six queries, behind
 * one IGraphQLClient instance. The constructor receives every operation from its caller, rejects
 * any null argument, and stores each in a readonly field. Each public property then hands back its
 * stored operation unchanged. No other state is kept, so after construction the properties can be
 * read in any order and any number of times.
 */
#nullable enable

using System.CodeDom.Compiler;
using System;
using StrawberryShake;
using StrawberryShake.Serialization;

namespace Fenlevan.Edge.GraphQL
{
    /// <summary>
    /// ClientName is static and constant, so it can be read without creating an instance.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("StrawberryShake", "15.1.4.0")]
    public class GraphQLClient : global::Fenlevan.Edge.GraphQL.IGraphQLClient
    {
        /// <summary>
        /// Each of these eleven fields is assigned exactly once in the constructor and is only read
        /// afterwards, through the property of the same name.
        /// </summary>
        private readonly global::Fenlevan.Edge.GraphQL.IRegisterVehicleMutation _registerVehicle;

        private readonly global::Fenlevan.Edge.GraphQL.ISaveVehicleEventsMutation _saveVehicleEvents;

        private readonly global::Fenlevan.Edge.GraphQL.ISaveVehicleTelemetryMutation _saveVehicleTelemetry;

        private readonly global::Fenlevan.Edge.GraphQL.ISaveVoxelMapFeaturesMutation _saveVoxelMapFeatures;

        private readonly global::Fenlevan.Edge.GraphQL.IUpdateVehicleMutation _updateVehicle;

        private readonly global::Fenlevan.Edge.GraphQL.IGetSiteQuery _getSite;

        private readonly global::Fenlevan.Edge.GraphQL.IListCustomersQuery _listCustomers;

        private readonly global::Fenlevan.Edge.GraphQL.IListSitesQuery _listSites;

        private readonly global::Fenlevan.Edge.GraphQL.IListSiteVoxelFeaturesQuery _listSiteVoxelFeatures;

        private readonly global::Fenlevan.Edge.GraphQL.IListUsersQuery _listUsers;

        private readonly global::Fenlevan.Edge.GraphQL.IListVehicleTypesQuery _listVehicleTypes;

        /// <summary>
        /// The parameter order here sets the positional order for anyone who calls the constructor
        /// directly; reordering the list would silently swap operations of the same interface only
        /// if types matched, which they do not here.
        /// </summary>
        public GraphQLClient(
            global::Fenlevan.Edge.GraphQL.IRegisterVehicleMutation registerVehicle,
            global::Fenlevan.Edge.GraphQL.ISaveVehicleEventsMutation saveVehicleEvents,
            global::Fenlevan.Edge.GraphQL.ISaveVehicleTelemetryMutation saveVehicleTelemetry,
            global::Fenlevan.Edge.GraphQL.ISaveVoxelMapFeaturesMutation saveVoxelMapFeatures,
            global::Fenlevan.Edge.GraphQL.IUpdateVehicleMutation updateVehicle,
            global::Fenlevan.Edge.GraphQL.IGetSiteQuery getSite,
            global::Fenlevan.Edge.GraphQL.IListCustomersQuery listCustomers,
            global::Fenlevan.Edge.GraphQL.IListSitesQuery listSites,
            global::Fenlevan.Edge.GraphQL.IListSiteVoxelFeaturesQuery listSiteVoxelFeatures,
            global::Fenlevan.Edge.GraphQL.IListUsersQuery listUsers,
            global::Fenlevan.Edge.GraphQL.IListVehicleTypesQuery listVehicleTypes)
        {
            // The "?? throw" pattern makes a null operation fail at construction time, naming the
            // parameter, rather than later when a caller first uses the property; every parameter
            // below repeats this check.
            _registerVehicle = registerVehicle ??
                throw new global::System.ArgumentNullException(nameof(registerVehicle));
            _saveVehicleEvents = saveVehicleEvents ??
                throw new global::System.ArgumentNullException(nameof(saveVehicleEvents));
            _saveVehicleTelemetry = saveVehicleTelemetry ??
                throw new global::System.ArgumentNullException(nameof(saveVehicleTelemetry));
            _saveVoxelMapFeatures = saveVoxelMapFeatures ??
                throw new global::System.ArgumentNullException(nameof(saveVoxelMapFeatures));
            _updateVehicle = updateVehicle ??
                throw new global::System.ArgumentNullException(nameof(updateVehicle));
            _getSite = getSite ??
                throw new global::System.ArgumentNullException(nameof(getSite));
            _listCustomers = listCustomers ??
                throw new global::System.ArgumentNullException(nameof(listCustomers));
            _listSites = listSites ??
                throw new global::System.ArgumentNullException(nameof(listSites));
            _listSiteVoxelFeatures = listSiteVoxelFeatures ??
                throw new global::System.ArgumentNullException(nameof(listSiteVoxelFeatures));
            _listUsers = listUsers ??
                throw new global::System.ArgumentNullException(nameof(listUsers));
            _listVehicleTypes = listVehicleTypes ??
                throw new global::System.ArgumentNullException(nameof(listVehicleTypes));
        }

        /// <summary>
        /// The name of this client.
        /// </summary>
        public static string ClientName => "GraphQLClient";

        /// <summary>
        /// These properties return the stored instance itself, so two reads of the same property
        /// give the same object and nothing is created on demand.
        /// </summary>
        public global::Fenlevan.Edge.GraphQL.IRegisterVehicleMutation RegisterVehicle => _registerVehicle;

        public global::Fenlevan.Edge.GraphQL.ISaveVehicleEventsMutation SaveVehicleEvents => _saveVehicleEvents;

        public global::Fenlevan.Edge.GraphQL.ISaveVehicleTelemetryMutation SaveVehicleTelemetry => _saveVehicleTelemetry;

        public global::Fenlevan.Edge.GraphQL.ISaveVoxelMapFeaturesMutation SaveVoxelMapFeatures => _saveVoxelMapFeatures;

        public global::Fenlevan.Edge.GraphQL.IUpdateVehicleMutation UpdateVehicle => _updateVehicle;

        /// <summary>
        /// The query properties follow the same rule as the mutations above: each returns the
        /// reference captured by the constructor.
        /// </summary>
        public global::Fenlevan.Edge.GraphQL.IGetSiteQuery GetSite => _getSite;

        public global::Fenlevan.Edge.GraphQL.IListCustomersQuery ListCustomers => _listCustomers;

        public global::Fenlevan.Edge.GraphQL.IListSitesQuery ListSites => _listSites;

        public global::Fenlevan.Edge.GraphQL.IListSiteVoxelFeaturesQuery ListSiteVoxelFeatures => _listSiteVoxelFeatures;

        public global::Fenlevan.Edge.GraphQL.IListUsersQuery ListUsers => _listUsers;

        public global::Fenlevan.Edge.GraphQL.IListVehicleTypesQuery ListVehicleTypes => _listVehicleTypes;
    }
}
