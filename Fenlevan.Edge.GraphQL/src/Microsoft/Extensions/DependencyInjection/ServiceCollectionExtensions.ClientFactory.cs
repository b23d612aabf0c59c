/*
 * Registers a GraphQL client in an application's dependency injection container. The client's
 * internals live in a separate inner container, and only selected pieces are exposed to the outer
 * one. AddGraphQLClient adds a singleton that, when first resolved, fills the inner collection
 * through ConfigureClient, builds it into a provider and wraps that provider in
 * ClientServiceProvider. Each operation, the client and its interface are then registered in the
 * outer container as lambdas that pull the instance out of that wrapper, so the inner provider is
 * built only when one of them is first requested. ConfigureClient reads the HTTP client factory
 * and extra serializers from the outer provider, which links the two containers in that direction
 * only.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Extensions.DependencyInjection.Extensions;
using StrawberryShake;
using StrawberryShake.Serialization;
using StrawberryShake.Transport.Http;
using Fenlevan.Edge.GraphQL;
using Fenlevan.Edge.GraphQL.State;

namespace Microsoft.Extensions.DependencyInjection;

/// <summary>
/// Holds the extension method that plugs the client into an IServiceCollection, together with the
/// private helpers it uses. The class is static and keeps no state of its own beyond what each call
/// captures in its lambdas.
/// </summary>
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("StrawberryShake", "15.1.4.0")]
public static class GraphQLClientServiceCollectionExtensions
{
    /// <summary>
    /// Returns a builder typed on GraphQLClientStoreAccessor. The builder carries the name
    /// "GraphQLClient", the outer collection and the inner one, so callers can keep adding
    /// registrations for the client after this call. The strategy value is only passed along to
    /// ConfigureClient.
    /// </summary>
    public static IClientBuilder<GraphQLClientStoreAccessor> AddGraphQLClient(
        this IServiceCollection services,
        ExecutionStrategy strategy = ExecutionStrategy.NetworkOnly)
    {

        // The inner collection is created once per call and captured by both the singleton factory
        // below and the returned builder. Registrations added through the builder therefore land
        // in the same collection that ConfigureClient fills. BuildServiceProvider takes the
        // registrations present at the moment the factory runs, so anything added after the first
        // resolution is not seen by the built provider.
        var serviceCollection = new ServiceCollection();
        // This factory runs the first time ClientServiceProvider is resolved from the outer
        // provider, not during this call. Its sp is that outer provider, which ConfigureClient
        // keeps as parentServices.
        services.AddSingleton(sp =>
        {
            // Fills the inner collection before it is built, so the order of these two steps
            // matters: building first would produce a provider without any of the client's
            // services.
            ConfigureClient(sp, serviceCollection, strategy);
            var serviceProvider = serviceCollection.BuildServiceProvider();
            // Wrapping the inner provider in a private type gives the outer container a unique
            // service key for it. Because the outer container created this singleton through a
            // factory, it disposes the wrapper, and with it the inner provider, when the outer
            // container is disposed.
            return new ClientServiceProvider(serviceProvider);

        });
        // Created directly in the outer container rather than forwarded from the inner provider,
        // so resolving the accessor does not trigger the inner build.
        services.AddSingleton(sp =>
        {
            return new GraphQLClientStoreAccessor();

        });
        // Each forwarding registration first resolves ClientServiceProvider, which builds the
        // inner provider on first use, and then returns the inner singleton. The outer and inner
        // containers therefore hand out the same instance of each operation. For example,
        // resolving RegisterVehicleMutation builds the inner provider once, and a later resolve of
        // GetSiteQuery reuses that provider.
        services.AddSingleton(sp =>
        {
            return sp.GetRequiredService<ClientServiceProvider>().GetRequiredService<global::Fenlevan.Edge.GraphQL.RegisterVehicleMutation>();

        });
        services.AddSingleton(sp =>
        {
            return sp.GetRequiredService<ClientServiceProvider>().GetRequiredService<global::Fenlevan.Edge.GraphQL.SaveVehicleEventsMutation>();

        });
        services.AddSingleton(sp =>
        {
            return sp.GetRequiredService<ClientServiceProvider>().GetRequiredService<global::Fenlevan.Edge.GraphQL.SaveVehicleTelemetryMutation>();

        });
        services.AddSingleton(sp =>
        {
            return sp.GetRequiredService<ClientServiceProvider>().GetRequiredService<global::Fenlevan.Edge.GraphQL.SaveVoxelMapFeaturesMutation>();

        });
        services.AddSingleton(sp =>
        {
            return sp.GetRequiredService<ClientServiceProvider>().GetRequiredService<global::Fenlevan.Edge.GraphQL.UpdateVehicleMutation>();

        });
        // Queries are forwarded the same way as the mutations. Only the concrete class is
        // registered in the outer container here, while the interface, such as IGetSiteQuery, is
        // registered in the inner one.
        services.AddSingleton(sp =>
        {
            return sp.GetRequiredService<ClientServiceProvider>().GetRequiredService<global::Fenlevan.Edge.GraphQL.GetSiteQuery>();

        });
        services.AddSingleton(sp =>
        {
            return sp.GetRequiredService<ClientServiceProvider>().GetRequiredService<global::Fenlevan.Edge.GraphQL.ListCustomersQuery>();

        });
        services.AddSingleton(sp =>
        {
            return sp.GetRequiredService<ClientServiceProvider>().GetRequiredService<global::Fenlevan.Edge.GraphQL.ListSitesQuery>();

        });
        services.AddSingleton(sp =>
        {
            return sp.GetRequiredService<ClientServiceProvider>().GetRequiredService<global::Fenlevan.Edge.GraphQL.ListSiteVoxelFeaturesQuery>();

        });
        services.AddSingleton(sp =>
        {
            return sp.GetRequiredService<ClientServiceProvider>().GetRequiredService<global::Fenlevan.Edge.GraphQL.ListUsersQuery>();

        });
        services.AddSingleton(sp =>
        {
            return sp.GetRequiredService<ClientServiceProvider>().GetRequiredService<global::Fenlevan.Edge.GraphQL.ListVehicleTypesQuery>();

        });
        // Both the class and its interface are forwarded. Inside the inner provider,
        // IGraphQLClient resolves to the GraphQLClient singleton, so both outer registrations
        // yield the same object.
        services.AddSingleton(sp =>
        {
            return sp.GetRequiredService<ClientServiceProvider>().GetRequiredService<global::Fenlevan.Edge.GraphQL.GraphQLClient>();
        });
        services.AddSingleton(sp =>
        {
            return sp.GetRequiredService<ClientServiceProvider>().GetRequiredService<global::Fenlevan.Edge.GraphQL.IGraphQLClient>();
        });
        // The name "GraphQLClient" matches the named HttpClient that ConfigureClient requests from
        // IHttpClientFactory. An application that configures that named client must use this same
        // string.
        return new ClientBuilder<GraphQLClientStoreAccessor>("GraphQLClient", services, serviceCollection);
    }
    /// <summary>
    /// Fills the inner collection with the transport, the serializers and one group of services per
    /// operation, then returns that same collection. parentServices is the outer provider, used
    /// only for lookups that must reach the application's own registrations.
    /// </summary>
    private static IServiceCollection ConfigureClient(
        global::System.IServiceProvider parentServices,
        ServiceCollection services,
        ExecutionStrategy strategy = ExecutionStrategy.NetworkOnly)
    {
        // Registered as a factory, so the IHttpClientFactory lookup happens when the connection is
        // first resolved from the inner provider, not during configuration. If the outer container
        // has no IHttpClientFactory, GetRequiredService throws at that point.
        services.AddSingleton<IHttpConnection>(sp =>
        {
            var clientFactory = parentServices.GetRequiredService<global::System.Net.Http.IHttpClientFactory>();
            // The connection receives a delegate rather than a client, so an HttpClient named
            // "GraphQLClient" is requested from the factory each time HttpConnection invokes the
            // delegate.
            return new HttpConnection(() => clientFactory.CreateClient("GraphQLClient"));

        });
        // Every serializer is registered under the same ISerializer key. Resolving
        // IEnumerable<ISerializer> returns all of them in registration order, which is how the
        // resolver below collects them. The first four come from the client's own namespace; the
        // rest are StrawberryShake scalar serializers.
        services.AddSingleton<ISerializer, global::Fenlevan.Edge.GraphQL.VehicleEventTypeSerializer>();
        services.AddSingleton<ISerializer, global::Fenlevan.Edge.GraphQL.VehicleHeadingStateSerializer>();
        services.AddSingleton<ISerializer, global::Fenlevan.Edge.GraphQL.VehicleMotionStateSerializer>();
        services.AddSingleton<ISerializer, global::Fenlevan.Edge.GraphQL.AssetBundleTypeSerializer>();
        services.AddSingleton<ISerializer, StringSerializer>();
        services.AddSingleton<ISerializer, BooleanSerializer>();
        services.AddSingleton<ISerializer, ByteSerializer>();
        services.AddSingleton<ISerializer, ShortSerializer>();
        services.AddSingleton<ISerializer, IntSerializer>();
        services.AddSingleton<ISerializer, LongSerializer>();
        services.AddSingleton<ISerializer, FloatSerializer>();
        services.AddSingleton<ISerializer, DecimalSerializer>();
        services.AddSingleton<ISerializer, UrlSerializer>();
        services.AddSingleton<ISerializer, UUIDSerializer>();
        services.AddSingleton<ISerializer, IdSerializer>();
        services.AddSingleton<ISerializer, DateTimeSerializer>();
        services.AddSingleton<ISerializer, DateSerializer>();
        services.AddSingleton<ISerializer, LocalDateSerializer>();
        services.AddSingleton<ISerializer, LocalDateTimeSerializer>();
        services.AddSingleton<ISerializer, LocalTimeSerializer>();
        services.AddSingleton<ISerializer, ByteArraySerializer>();
        services.AddSingleton<ISerializer, TimeSpanSerializer>();
        services.AddSingleton<ISerializer, global::StrawberryShake.Serialization.JsonSerializer>();
        // Input value formatters are also registered as ISerializer, so the same resolver finds
        // them alongside the scalar serializers.
        services.AddSingleton<ISerializer, global::Fenlevan.Edge.GraphQL.RegisterVehicleInputInputValueFormatter>();
        services.AddSingleton<ISerializer, global::Fenlevan.Edge.GraphQL.VehicleCameraInputInputValueFormatter>();
        services.AddSingleton<ISerializer, global::Fenlevan.Edge.GraphQL.Vector3InputInputValueFormatter>();
        services.AddSingleton<ISerializer, global::Fenlevan.Edge.GraphQL.QuaternionInputInputValueFormatter>();
        services.AddSingleton<ISerializer, global::Fenlevan.Edge.GraphQL.SaveVehicleEventsInputInputValueFormatter>();
        services.AddSingleton<ISerializer, global::Fenlevan.Edge.GraphQL.VehicleEventInputInputValueFormatter>();
        services.AddSingleton<ISerializer, global::Fenlevan.Edge.GraphQL.SaveVehicleTelemetryInputInputValueFormatter>();
        services.AddSingleton<ISerializer, global::Fenlevan.Edge.GraphQL.VehicleTelemetryInputInputValueFormatter>();
        services.AddSingleton<ISerializer, global::Fenlevan.Edge.GraphQL.SaveVoxelMapFeaturesInputInputValueFormatter>();
        services.AddSingleton<ISerializer, global::Fenlevan.Edge.GraphQL.FeatureInputInputValueFormatter>();
        services.AddSingleton<ISerializer, global::Fenlevan.Edge.GraphQL.UpdateVehicleInputInputValueFormatter>();
        // Combines serializers from both containers, with the outer ones first, followed by the
        // inner ones registered above. When the outer container has none, resolving
        // IEnumerable<ISerializer> yields an empty sequence, and only the inner serializers are
        // passed. The factory form is needed because the outer lookup goes through parentServices,
        // which the inner container cannot reach on its own.
        services.AddSingleton<ISerializerResolver>(sp => new SerializerResolver(parentServices.GetRequiredService<IEnumerable<ISerializer>>()
            .Concat(sp.GetRequiredService<IEnumerable<ISerializer>>())));
        // Each operation gets the same group of registrations, repeated below for every mutation
        // and query. The group is a result data factory, a request factory, a result builder, an
        // executor, a result patcher, the operation class and its interface.
        services.AddSingleton<IOperationResultDataFactory<IRegisterVehicleResult>, RegisterVehicleResultFactory>();
        // The typed factory is also exposed as the non-generic IOperationResultDataFactory. With
        // one such registration per operation, resolving IEnumerable<IOperationResultDataFactory>
        // returns all eleven, while a single resolve returns only the last one added, the
        // ListVehicleTypes factory.
        services.AddSingleton<IOperationResultDataFactory>(sp => sp.GetRequiredService<IOperationResultDataFactory<IRegisterVehicleResult>>());
        // Maps IOperationRequestFactory to the operation interface, which in turn resolves to the
        // operation class singleton registered a few lines down. The lambda runs at resolution
        // time, so registering it before the class is not a problem.
        services.AddSingleton<IOperationRequestFactory>(sp => sp.GetRequiredService<global::Fenlevan.Edge.GraphQL.IRegisterVehicleMutation>());
        // The builder is keyed on both the raw JsonDocument type and the result interface, so each
        // executor below can request exactly its own builder.
        services.AddSingleton<IOperationResultBuilder<global::System.Text.Json.JsonDocument, IRegisterVehicleResult>, RegisterVehicleBuilder>();
        // The builder and patcher are passed as delegates, so they are resolved from the inner
        // provider only when the executor invokes them. The connection, by contrast, is resolved
        // when the executor is created, and every operation's executor shares that one
        // IHttpConnection singleton.
        services.AddSingleton<IOperationExecutor<IRegisterVehicleResult>>(sp => new StorelessOperationExecutor<global::System.Text.Json.JsonDocument, IRegisterVehicleResult>(
                sp.GetRequiredService<IHttpConnection>(),
                () => sp.GetRequiredService<IOperationResultBuilder<global::System.Text.Json.JsonDocument, IRegisterVehicleResult>>(),
                () => sp.GetRequiredService<IResultPatcher<global::System.Text.Json.JsonDocument>>()));
        // The same JsonResultPatcher registration is repeated after each operation. A single
        // GetRequiredService returns the last registration, so all executors share one
        // JsonResultPatcher instance.
        services.AddSingleton<IResultPatcher<global::System.Text.Json.JsonDocument>, global::StrawberryShake.Json.JsonResultPatcher>();

        services.AddSingleton<global::Fenlevan.Edge.GraphQL.RegisterVehicleMutation>();
        // The interface resolves to the class singleton. The interface, the class and this
        // operation's IOperationRequestFactory entry therefore all point to one
        // RegisterVehicleMutation instance.
        services.AddSingleton<global::Fenlevan.Edge.GraphQL.IRegisterVehicleMutation>(sp => sp.GetRequiredService<global::Fenlevan.Edge.GraphQL.RegisterVehicleMutation>());
        services.AddSingleton<IOperationResultDataFactory<ISaveVehicleEventsResult>, SaveVehicleEventsResultFactory>();
        services.AddSingleton<IOperationResultDataFactory>(sp => sp.GetRequiredService<IOperationResultDataFactory<ISaveVehicleEventsResult>>());
        services.AddSingleton<IOperationRequestFactory>(sp => sp.GetRequiredService<global::Fenlevan.Edge.GraphQL.ISaveVehicleEventsMutation>());
        services.AddSingleton<IOperationResultBuilder<global::System.Text.Json.JsonDocument, ISaveVehicleEventsResult>, SaveVehicleEventsBuilder>();
        // Same executor shape as for RegisterVehicle. Only the result type differs, and that type
        // selects the matching SaveVehicleEventsBuilder from the inner provider.
        services.AddSingleton<IOperationExecutor<ISaveVehicleEventsResult>>(sp => new StorelessOperationExecutor<global::System.Text.Json.JsonDocument, ISaveVehicleEventsResult>(
                sp.GetRequiredService<IHttpConnection>(),
                () => sp.GetRequiredService<IOperationResultBuilder<global::System.Text.Json.JsonDocument, ISaveVehicleEventsResult>>(),
                () => sp.GetRequiredService<IResultPatcher<global::System.Text.Json.JsonDocument>>()));
        services.AddSingleton<IResultPatcher<global::System.Text.Json.JsonDocument>, global::StrawberryShake.Json.JsonResultPatcher>();

        services.AddSingleton<global::Fenlevan.Edge.GraphQL.SaveVehicleEventsMutation>();
        services.AddSingleton<global::Fenlevan.Edge.GraphQL.ISaveVehicleEventsMutation>(sp => sp.GetRequiredService<global::Fenlevan.Edge.GraphQL.SaveVehicleEventsMutation>());
        services.AddSingleton<IOperationResultDataFactory<ISaveVehicleTelemetryResult>, SaveVehicleTelemetryResultFactory>();
        services.AddSingleton<IOperationResultDataFactory>(sp => sp.GetRequiredService<IOperationResultDataFactory<ISaveVehicleTelemetryResult>>());
        services.AddSingleton<IOperationRequestFactory>(sp => sp.GetRequiredService<global::Fenlevan.Edge.GraphQL.ISaveVehicleTelemetryMutation>());
        services.AddSingleton<IOperationResultBuilder<global::System.Text.Json.JsonDocument, ISaveVehicleTelemetryResult>, SaveVehicleTelemetryBuilder>();
        services.AddSingleton<IOperationExecutor<ISaveVehicleTelemetryResult>>(sp => new StorelessOperationExecutor<global::System.Text.Json.JsonDocument, ISaveVehicleTelemetryResult>(
                sp.GetRequiredService<IHttpConnection>(),
                () => sp.GetRequiredService<IOperationResultBuilder<global::System.Text.Json.JsonDocument, ISaveVehicleTelemetryResult>>(),
                () => sp.GetRequiredService<IResultPatcher<global::System.Text.Json.JsonDocument>>()));
        services.AddSingleton<IResultPatcher<global::System.Text.Json.JsonDocument>, global::StrawberryShake.Json.JsonResultPatcher>();

        services.AddSingleton<global::Fenlevan.Edge.GraphQL.SaveVehicleTelemetryMutation>();
        services.AddSingleton<global::Fenlevan.Edge.GraphQL.ISaveVehicleTelemetryMutation>(sp => sp.GetRequiredService<global::Fenlevan.Edge.GraphQL.SaveVehicleTelemetryMutation>());
        services.AddSingleton<IOperationResultDataFactory<ISaveVoxelMapFeaturesResult>, SaveVoxelMapFeaturesResultFactory>();
        services.AddSingleton<IOperationResultDataFactory>(sp => sp.GetRequiredService<IOperationResultDataFactory<ISaveVoxelMapFeaturesResult>>());
        services.AddSingleton<IOperationRequestFactory>(sp => sp.GetRequiredService<global::Fenlevan.Edge.GraphQL.ISaveVoxelMapFeaturesMutation>());
        services.AddSingleton<IOperationResultBuilder<global::System.Text.Json.JsonDocument, ISaveVoxelMapFeaturesResult>, SaveVoxelMapFeaturesBuilder>();
        // The voxel map mutation follows the same pattern, sharing the connection and serializer
        // resolver with the other operations.
        services.AddSingleton<IOperationExecutor<ISaveVoxelMapFeaturesResult>>(sp => new StorelessOperationExecutor<global::System.Text.Json.JsonDocument, ISaveVoxelMapFeaturesResult>(
                sp.GetRequiredService<IHttpConnection>(),
                () => sp.GetRequiredService<IOperationResultBuilder<global::System.Text.Json.JsonDocument, ISaveVoxelMapFeaturesResult>>(),
                () => sp.GetRequiredService<IResultPatcher<global::System.Text.Json.JsonDocument>>()));
        services.AddSingleton<IResultPatcher<global::System.Text.Json.JsonDocument>, global::StrawberryShake.Json.JsonResultPatcher>();

        services.AddSingleton<global::Fenlevan.Edge.GraphQL.SaveVoxelMapFeaturesMutation>();
        services.AddSingleton<global::Fenlevan.Edge.GraphQL.ISaveVoxelMapFeaturesMutation>(sp => sp.GetRequiredService<global::Fenlevan.Edge.GraphQL.SaveVoxelMapFeaturesMutation>());
        services.AddSingleton<IOperationResultDataFactory<IUpdateVehicleResult>, UpdateVehicleResultFactory>();
        services.AddSingleton<IOperationResultDataFactory>(sp => sp.GetRequiredService<IOperationResultDataFactory<IUpdateVehicleResult>>());
        services.AddSingleton<IOperationRequestFactory>(sp => sp.GetRequiredService<global::Fenlevan.Edge.GraphQL.IUpdateVehicleMutation>());
        services.AddSingleton<IOperationResultBuilder<global::System.Text.Json.JsonDocument, IUpdateVehicleResult>, UpdateVehicleBuilder>();
        services.AddSingleton<IOperationExecutor<IUpdateVehicleResult>>(sp => new StorelessOperationExecutor<global::System.Text.Json.JsonDocument, IUpdateVehicleResult>(
                sp.GetRequiredService<IHttpConnection>(),
                () => sp.GetRequiredService<IOperationResultBuilder<global::System.Text.Json.JsonDocument, IUpdateVehicleResult>>(),
                () => sp.GetRequiredService<IResultPatcher<global::System.Text.Json.JsonDocument>>()));
        services.AddSingleton<IResultPatcher<global::System.Text.Json.JsonDocument>, global::StrawberryShake.Json.JsonResultPatcher>();

        services.AddSingleton<global::Fenlevan.Edge.GraphQL.UpdateVehicleMutation>();
        services.AddSingleton<global::Fenlevan.Edge.GraphQL.IUpdateVehicleMutation>(sp => sp.GetRequiredService<global::Fenlevan.Edge.GraphQL.UpdateVehicleMutation>());
        // Queries are wired exactly like mutations, including a StorelessOperationExecutor and the
        // shared connection. The only differences are the result type and the builder it selects.
        services.AddSingleton<IOperationResultDataFactory<IGetSiteResult>, GetSiteResultFactory>();
        services.AddSingleton<IOperationResultDataFactory>(sp => sp.GetRequiredService<IOperationResultDataFactory<IGetSiteResult>>());
        services.AddSingleton<IOperationRequestFactory>(sp => sp.GetRequiredService<global::Fenlevan.Edge.GraphQL.IGetSiteQuery>());
        services.AddSingleton<IOperationResultBuilder<global::System.Text.Json.JsonDocument, IGetSiteResult>, GetSiteBuilder>();
        // The executor for GetSite receives GetSiteBuilder through the delegate, because the
        // builder key below is typed on IGetSiteResult.
        services.AddSingleton<IOperationExecutor<IGetSiteResult>>(sp => new StorelessOperationExecutor<global::System.Text.Json.JsonDocument, IGetSiteResult>(
                sp.GetRequiredService<IHttpConnection>(),
                () => sp.GetRequiredService<IOperationResultBuilder<global::System.Text.Json.JsonDocument, IGetSiteResult>>(),
                () => sp.GetRequiredService<IResultPatcher<global::System.Text.Json.JsonDocument>>()));
        services.AddSingleton<IResultPatcher<global::System.Text.Json.JsonDocument>, global::StrawberryShake.Json.JsonResultPatcher>();

        services.AddSingleton<global::Fenlevan.Edge.GraphQL.GetSiteQuery>();
        services.AddSingleton<global::Fenlevan.Edge.GraphQL.IGetSiteQuery>(sp => sp.GetRequiredService<global::Fenlevan.Edge.GraphQL.GetSiteQuery>());
        services.AddSingleton<IOperationResultDataFactory<IListCustomersResult>, ListCustomersResultFactory>();
        services.AddSingleton<IOperationResultDataFactory>(sp => sp.GetRequiredService<IOperationResultDataFactory<IListCustomersResult>>());
        services.AddSingleton<IOperationRequestFactory>(sp => sp.GetRequiredService<global::Fenlevan.Edge.GraphQL.IListCustomersQuery>());
        services.AddSingleton<IOperationResultBuilder<global::System.Text.Json.JsonDocument, IListCustomersResult>, ListCustomersBuilder>();
        services.AddSingleton<IOperationExecutor<IListCustomersResult>>(sp => new StorelessOperationExecutor<global::System.Text.Json.JsonDocument, IListCustomersResult>(
                sp.GetRequiredService<IHttpConnection>(),
                () => sp.GetRequiredService<IOperationResultBuilder<global::System.Text.Json.JsonDocument, IListCustomersResult>>(),
                () => sp.GetRequiredService<IResultPatcher<global::System.Text.Json.JsonDocument>>()));
        services.AddSingleton<IResultPatcher<global::System.Text.Json.JsonDocument>, global::StrawberryShake.Json.JsonResultPatcher>();

        services.AddSingleton<global::Fenlevan.Edge.GraphQL.ListCustomersQuery>();
        services.AddSingleton<global::Fenlevan.Edge.GraphQL.IListCustomersQuery>(sp => sp.GetRequiredService<global::Fenlevan.Edge.GraphQL.ListCustomersQuery>());
        services.AddSingleton<IOperationResultDataFactory<IListSitesResult>, ListSitesResultFactory>();
        services.AddSingleton<IOperationResultDataFactory>(sp => sp.GetRequiredService<IOperationResultDataFactory<IListSitesResult>>());
        services.AddSingleton<IOperationRequestFactory>(sp => sp.GetRequiredService<global::Fenlevan.Edge.GraphQL.IListSitesQuery>());
        services.AddSingleton<IOperationResultBuilder<global::System.Text.Json.JsonDocument, IListSitesResult>, ListSitesBuilder>();
        services.AddSingleton<IOperationExecutor<IListSitesResult>>(sp => new StorelessOperationExecutor<global::System.Text.Json.JsonDocument, IListSitesResult>(
                sp.GetRequiredService<IHttpConnection>(),
                () => sp.GetRequiredService<IOperationResultBuilder<global::System.Text.Json.JsonDocument, IListSitesResult>>(),
                () => sp.GetRequiredService<IResultPatcher<global::System.Text.Json.JsonDocument>>()));
        services.AddSingleton<IResultPatcher<global::System.Text.Json.JsonDocument>, global::StrawberryShake.Json.JsonResultPatcher>();

        services.AddSingleton<global::Fenlevan.Edge.GraphQL.ListSitesQuery>();
        services.AddSingleton<global::Fenlevan.Edge.GraphQL.IListSitesQuery>(sp => sp.GetRequiredService<global::Fenlevan.Edge.GraphQL.ListSitesQuery>());
        // The site voxel feature query is registered the same way. Its result factory also joins
        // the non-generic IOperationResultDataFactory list.
        services.AddSingleton<IOperationResultDataFactory<IListSiteVoxelFeaturesResult>, ListSiteVoxelFeaturesResultFactory>();
        services.AddSingleton<IOperationResultDataFactory>(sp => sp.GetRequiredService<IOperationResultDataFactory<IListSiteVoxelFeaturesResult>>());
        services.AddSingleton<IOperationRequestFactory>(sp => sp.GetRequiredService<global::Fenlevan.Edge.GraphQL.IListSiteVoxelFeaturesQuery>());
        services.AddSingleton<IOperationResultBuilder<global::System.Text.Json.JsonDocument, IListSiteVoxelFeaturesResult>, ListSiteVoxelFeaturesBuilder>();
        services.AddSingleton<IOperationExecutor<IListSiteVoxelFeaturesResult>>(sp => new StorelessOperationExecutor<global::System.Text.Json.JsonDocument, IListSiteVoxelFeaturesResult>(
                sp.GetRequiredService<IHttpConnection>(),
                () => sp.GetRequiredService<IOperationResultBuilder<global::System.Text.Json.JsonDocument, IListSiteVoxelFeaturesResult>>(),
                () => sp.GetRequiredService<IResultPatcher<global::System.Text.Json.JsonDocument>>()));
        services.AddSingleton<IResultPatcher<global::System.Text.Json.JsonDocument>, global::StrawberryShake.Json.JsonResultPatcher>();

        services.AddSingleton<global::Fenlevan.Edge.GraphQL.ListSiteVoxelFeaturesQuery>();
        services.AddSingleton<global::Fenlevan.Edge.GraphQL.IListSiteVoxelFeaturesQuery>(sp => sp.GetRequiredService<global::Fenlevan.Edge.GraphQL.ListSiteVoxelFeaturesQuery>());
        services.AddSingleton<IOperationResultDataFactory<IListUsersResult>, ListUsersResultFactory>();
        services.AddSingleton<IOperationResultDataFactory>(sp => sp.GetRequiredService<IOperationResultDataFactory<IListUsersResult>>());
        services.AddSingleton<IOperationRequestFactory>(sp => sp.GetRequiredService<global::Fenlevan.Edge.GraphQL.IListUsersQuery>());
        services.AddSingleton<IOperationResultBuilder<global::System.Text.Json.JsonDocument, IListUsersResult>, ListUsersBuilder>();
        services.AddSingleton<IOperationExecutor<IListUsersResult>>(sp => new StorelessOperationExecutor<global::System.Text.Json.JsonDocument, IListUsersResult>(
                sp.GetRequiredService<IHttpConnection>(),
                () => sp.GetRequiredService<IOperationResultBuilder<global::System.Text.Json.JsonDocument, IListUsersResult>>(),
                () => sp.GetRequiredService<IResultPatcher<global::System.Text.Json.JsonDocument>>()));
        services.AddSingleton<IResultPatcher<global::System.Text.Json.JsonDocument>, global::StrawberryShake.Json.JsonResultPatcher>();

        services.AddSingleton<global::Fenlevan.Edge.GraphQL.ListUsersQuery>();
        services.AddSingleton<global::Fenlevan.Edge.GraphQL.IListUsersQuery>(sp => sp.GetRequiredService<global::Fenlevan.Edge.GraphQL.ListUsersQuery>());
        // The last operation group. Its result data factory is the final
        // IOperationResultDataFactory registration, so it is the one a single non-generic resolve
        // returns.
        services.AddSingleton<IOperationResultDataFactory<IListVehicleTypesResult>, ListVehicleTypesResultFactory>();
        services.AddSingleton<IOperationResultDataFactory>(sp => sp.GetRequiredService<IOperationResultDataFactory<IListVehicleTypesResult>>());
        services.AddSingleton<IOperationRequestFactory>(sp => sp.GetRequiredService<global::Fenlevan.Edge.GraphQL.IListVehicleTypesQuery>());
        services.AddSingleton<IOperationResultBuilder<global::System.Text.Json.JsonDocument, IListVehicleTypesResult>, ListVehicleTypesBuilder>();
        services.AddSingleton<IOperationExecutor<IListVehicleTypesResult>>(sp => new StorelessOperationExecutor<global::System.Text.Json.JsonDocument, IListVehicleTypesResult>(
                sp.GetRequiredService<IHttpConnection>(),
                () => sp.GetRequiredService<IOperationResultBuilder<global::System.Text.Json.JsonDocument, IListVehicleTypesResult>>(),
                () => sp.GetRequiredService<IResultPatcher<global::System.Text.Json.JsonDocument>>()));
        services.AddSingleton<IResultPatcher<global::System.Text.Json.JsonDocument>, global::StrawberryShake.Json.JsonResultPatcher>();

        services.AddSingleton<global::Fenlevan.Edge.GraphQL.ListVehicleTypesQuery>();
        services.AddSingleton<global::Fenlevan.Edge.GraphQL.IListVehicleTypesQuery>(sp => sp.GetRequiredService<global::Fenlevan.Edge.GraphQL.ListVehicleTypesQuery>());
        // Registered after all operations. Resolution happens at request time, so the order
        // relative to the operations it may depend on does not matter.
        services.AddSingleton<global::Fenlevan.Edge.GraphQL.GraphQLClient>();
        services.AddSingleton<global::Fenlevan.Edge.GraphQL.IGraphQLClient>(sp => sp.GetRequiredService<global::Fenlevan.Edge.GraphQL.GraphQLClient>());
        // Returns the collection it was given. AddGraphQLClient ignores this value and builds the
        // same collection it passed in.
        return services;

    }
    /// <summary>
    /// Forwards every lookup to the inner provider. Beyond forwarding, its only role is to give the
    /// outer container an owned, disposable object for that provider.
    /// </summary>
    private sealed class ClientServiceProvider : global::System.IServiceProvider, global::System.IDisposable
    {
        /// <summary>
        /// The provider built from the client's inner collection. It is set once in the constructor
        /// and never replaced.
        /// </summary>
        private readonly global::System.IServiceProvider _provider;

        public ClientServiceProvider(global::System.IServiceProvider provider)
        {
            _provider = provider;
        }

        /// <summary>
        /// For a type the inner provider does not hold, GetService returns null, as
        /// IServiceProvider allows. The GetRequiredService extension used by the outer
        /// registrations turns that null into an exception.
        /// </summary>
        public object? GetService(global::System.Type serviceType)
        {
            return _provider.GetService(serviceType);
        }

        /// <summary>
        /// Disposing the wrapper disposes the inner provider, which in turn releases the disposable
        /// singletons it created, such as HttpConnection if that type is disposable.
        /// </summary>
        public void Dispose()
        {
            // The type check lets any IServiceProvider be wrapped. A provider that is not
            // disposable is simply left alone.
            if (_provider is global::System.IDisposable disposable)
            {
                disposable.Dispose();
            }
        }
    }
}
