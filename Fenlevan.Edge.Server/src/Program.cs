/*
 * Boots the edge server: it registers configuration, options validation, HTTP and GraphQL clients,
 * the database, state, modules and background services, then builds the host. It then initializes
 * the Python manager and runs each IApplicationStartup in ascending Order. After that it maps the
 * web socket, GraphQL, asset bundle, health and camera stream endpoints and runs the host. When
 * the run ends it calls each IApplicationShutdown in ascending Order, one at a time.
 */
using Microsoft.AspNetCore;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;
using Serilog;
using System.Threading.Tasks;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Fenlevan.Edge.Server.Helpers;
using Fenlevan.Edge.Server.Authentication;
using Fenlevan.Edge.Server.Authorization;
using Fenlevan.Edge.Server.Database;
using Fenlevan.Edge.Server.Endpoints;
using Fenlevan.Edge.Server.Extensions;
using Fenlevan.Edge.Server.GraphQL;
using Fenlevan.Edge.Server.GraphQL.Client.Inputs;
using Fenlevan.Edge.Server.Options;
using Fenlevan.Edge.Algorithm;
using Fenlevan.Edge.Algorithm.Interop;
using Fenlevan.Edge.Server.Hardware;
using Fenlevan.Edge.Server.Modules;
using Fenlevan.Edge.Server.Modules.Tracking;
using Fenlevan.Edge.Server.StateManagement;
using Fenlevan.Edge.Server.Synchronization.Producers;
using Fenlevan.Edge.Server.Synchronization.Transports;
using FluentValidation;

namespace Fenlevan.Edge.Server;

/// <summary>
/// Hook run after the host has stopped; Main awaits each implementation in turn, so a slow shutdown
/// delays the ones after it.
/// </summary>
internal interface IApplicationShutdown
{
    /// <summary>
    /// Lower values shut down first; equal values keep registration order because OrderBy is
    /// stable.
    /// </summary>
    uint Order { get; }

    public Task ShutdownAsync();
}

public class Program
{
    public static async Task Main(string[] args)
    {
        var builder = WebApplication.CreateBuilder(args);

        builder.Services.AddSerilog((_, configuration) => configuration.ReadFrom.Configuration(builder.Configuration));
        builder.Services.AddOptions<FeatureFlags>().BindConfiguration(FeatureFlags.SECTION_NAME);
        builder.Services.AddSingleton<IValidator<AuthenticationOptions>, AuthenticationOptionsValidator>();
        // ValidateOnStart makes invalid authentication settings fail when the host starts rather
        // than on first use of the options.
        builder.Services.AddOptions<AuthenticationOptions>().BindConfiguration(AuthenticationOptions.SectionName).ValidateFluently().ValidateOnStart();
        builder.Services.AddSingleton<IValidator<SetupVehicleInput>, SetupVehicleInputValidator>();

        builder.Services.AddHttpClient("HttpClient");
        // The endpoint key must be present: a missing value passes null to the Uri constructor,
        // which throws when this named client is first created.
        builder.Services.AddHttpClient("GraphQLClient", (services, client) =>
            client.BaseAddress = new Uri(services.GetRequiredService<IConfiguration>()["GraphQLClient:Endpoint"]!));
        builder.Services.AddGraphQLClient();
        builder.Services.AddEdgeAlgorithm();

        builder.AddDatabase();
        builder.AddStateManagement();
        builder.AddAuthorizationServices();
        builder.AddGraphQLServer();
        builder.AddModules();

        builder.Services.AddSingleton<CameraPool>();
        // The hosted-service registration resolves the singleton, so the instance injected
        // elsewhere is the one the host starts and stops; the event queue and voxel feature
        // manager use the same pattern.
        builder.Services.AddHostedService(sp => sp.GetRequiredService<CameraPool>());
        builder.Services.AddSingleton<EventQueue>();
        builder.Services.AddHostedService(sp => sp.GetRequiredService<EventQueue>());
        builder.Services.AddSingleton<VehicleEventState>();
        builder.Services.AddSingleton<VehicleTelemetryProducer>();
        builder.Services.AddSingleton<IClientCredentialStore, FileClientCredentialStore>();
        builder.Services.AddSingleton<ClientCredentialsTokenManager>();
        builder.Services.AddHostedService<VehicleEventTransmitter>();
        builder.Services.AddHostedService<VehicleTelemetryTransmitter>();
        builder.Services.AddSingleton<VoxelFeatureManager>();
        builder.Services.AddHostedService(sp => sp.GetRequiredService<VoxelFeatureManager>());

        var app = builder.Build();

        // Once, before anything resolves a Python-backed service.
        app.Services.GetRequiredService<PythonManager>().Initialize();

        // Startups are awaited one by one before any endpoint is mapped, so a failing startup ends
        // Main before the server accepts requests.
        foreach (var startup in app.Services.GetServices<IApplicationStartup>().OrderBy(x => x.Order))
        {
            await startup.StartupAsync(app.Lifetime.ApplicationStopping);
        }

        app.UseWebSockets();
        app.MapGraphQLEndpoints();
        app.MapAssetBundleEndpoints();
        app.MapHealthCheckEndpoint();
        app.MapCameraStreamEndpoints();

        // Resolved before the run, which disposes the services when it ends.
        var shutdowns = app.Services.GetServices<IApplicationShutdown>().OrderBy(x => x.Order).ToList();

        await app.RunAsync();

        foreach (var shutdown in shutdowns)
        {
            await shutdown.ShutdownAsync();
        }
    }
}
