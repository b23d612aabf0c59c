/*
 * Two tests cover registration and transmission through the GraphQL client. The first registers a
 * vehicle against a hub process and checks the hub, the database, the registration flag and the
 * asset bundle endpoint. The second seeds one event and one telemetry row, then starts the two
 * transmitters by hand on a server with its hosted transmitters removed. A recording handler logs
 * which operations the hub answered. With a working hub the rows must leave the database and reach
 * the hub; with a failing hub they must stay.
 */
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Net;
using System.Net.Http.Json;
using System.Net.Sockets;
using System.Text.Json;
using Fenlevan.Edge.Server.Authentication;
using Fenlevan.Edge.Server.Database;
using Fenlevan.Edge.Server.Database.Models;
using Fenlevan.Edge.Server.Database.ValueObjects;
using Fenlevan.Edge.Server.Modules.Models;
using Fenlevan.Edge.Server.Synchronization.Transports;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.TestHost;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;

namespace Fenlevan.Edge.Tests;

public class RegistrationTests
{
    private const string VehicleTypeId = "3a9d7e10-5b2f-4c61-8d0e-2c4b6a8e2001";
    private const string SiteId = "d4c8a2e6-1b3f-4d5a-9e7c-4f0b2d6a4001";
    private const string Setup = "mutation($input: SetupVehicleInput!) { setupVehicle(input: $input) { isSuccess } }";

    /// <summary>
    /// Without the hosted transmitters, so the pass a test starts is the only one touching the rows;
    /// it records the operation of each hub answer the client receives.
    /// </summary>
    private sealed class QuietServerFactory : ServerFactory
    {
        public ConcurrentQueue<string> Answered { get; } = new();

        protected override void ConfigureWebHost(IWebHostBuilder builder)
        {
            base.ConfigureWebHost(builder);
            builder.ConfigureTestServices(s =>
            {
                // Only descriptors registered by implementation type match, since
                // ImplementationType is null for factory registrations. ToList snapshots the
                // matches, because removing while enumerating the collection would throw.
                foreach (var d in s.Where(x => x.ImplementationType?.Name.EndsWith("Transmitter") == true).ToList()) s.Remove(d);
                // Each handler build gets its own Recorder, but all of them write to the factory's
                // one Answered queue.
                s.AddHttpClient("GraphQLClient").AddHttpMessageHandler(() => new Recorder(Answered));
            });
        }
    }

    private sealed class Recorder(ConcurrentQueue<string> answered) : DelegatingHandler
    {
        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            var response = await base.SendAsync(request, cancellationToken);
            // Enqueues only after the response comes back, so a request that throws in transit is
            // not recorded; a body without operationName makes GetProperty throw.
            answered.Enqueue(JsonDocument.Parse(await request.Content!.ReadAsStringAsync(cancellationToken)).RootElement.GetProperty("operationName").GetString()!);
            return response;
        }
    }

    /// <summary>
    /// Serial numbers run 1000, 1001 and so on, and only the first camera faces forward. For
    /// example, Input("Truck 7", true, false) yields camera 1000, positioning and forward, plus
    /// camera 1001, not positioning and rear.
    /// </summary>
    private static object Input(string name, params bool[] positioning) => new
    {
        name, vehicleTypeId = VehicleTypeId, siteId = SiteId, length = 3, width = 1.5, height = 2,
        cameraSetups = positioning.Select((p, i) => new
        {
            serialNumber = 1000 + i, positioningEnabled = p, orientation = i == 0 ? "FORWARD_FACING" : "REAR_FACING",
            offset = new { x = 1, y = 1, z = 0.5 }
        })
    };

    [Fact]
    public async Task SetupRegistersWithTheHub()
    {
        ServerFactory.ClearAppState();
        using var hub = new HubProcess();
        using var factory = new ServerFactory().UseHub(hub);
        try
        {
            var registered = await factory.GraphQLAsync("{ isClientRegistered }");
            Assert.False(registered.GetProperty("data").GetProperty("isClientRegistered").GetBoolean());

            // An empty name with both cameras positioning must produce exactly two errors and
            // leave the hub with no vehicle.
            var invalid = await factory.GraphQLAsync(Setup, new { input = Input("", true, true) });
            Assert.Equal(2, invalid.GetProperty("errors").GetArrayLength());
            Assert.Empty((await hub.StateAsync()).GetProperty("vehicles").EnumerateArray());

            await factory.GraphQLAsync("{ vehicleTypes { id } }");
            var result = await factory.GraphQLAsync(Setup, new { input = Input("Truck 7", true, false) });
            Assert.True(result.GetProperty("data").GetProperty("setupVehicle").GetProperty("isSuccess").GetBoolean(), result.ToString());

            registered = await factory.GraphQLAsync("{ isClientRegistered }");
            Assert.True(registered.GetProperty("data").GetProperty("isClientRegistered").GetBoolean());
            var vehicle = (await hub.StateAsync()).GetProperty("vehicles")[0].GetProperty("details");
            Assert.Equal("Truck 7", vehicle.GetProperty("name").GetString());
            Assert.Equal(2, vehicle.GetProperty("cameras").GetArrayLength());

            using var scope = factory.Services.CreateScope();
            var context = scope.ServiceProvider.GetRequiredService<ApplicationDbContext>();
            Assert.True((await context.Sites.SingleAsync(s => s.Id == Guid.Parse(SiteId))).Selected);
            var bundle = await factory.CreateClient().GetAsync("/api/assetbundles/vehicle/bundle");
            Assert.Equal(HttpStatusCode.OK, bundle.StatusCode);
        }
        finally
        {
            ServerFactory.ClearAppState();
        }
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public async Task TransmitPassSendsRowsOrKeepsThemOnHubError(bool hubFails)
    {
        ServerFactory.ClearAppState();
        // Writing credentials to the file store undoes what ClearAppState just removed, so the
        // server acts as registered.
        await new FileClientCredentialStore().SetClientCredentialsAsync(new ClientCredentials("id", "secret"));
        using var hub = new HubProcess(hubFails);
        using var factory = new QuietServerFactory();
        // Called before Services is first read, so the hub settings are in place when the host
        // builds.
        factory.UseHub(hub);
        try
        {
            using var scope = factory.Services.CreateScope();
            var context = scope.ServiceProvider.GetRequiredService<ApplicationDbContext>();
            var eventId = Guid.NewGuid();
            var telemetryId = Guid.NewGuid();
            context.VehicleEvents.Add(new VehicleEvent { Id = eventId, Type = VehicleEventType.VehiclePickedUpLoad, Timestamp = DateTime.UtcNow });
            context.VehicleTelemetry.Add(new VehicleTelemetry { Id = telemetryId, Timestamp = DateTime.UtcNow, Translation = new Vector3(1, 2, 3), Rotation = new Quaternion(0, 0, 0, 1) });
            await context.SaveChangesAsync();

            // Created from the server's container because the hosted copies were removed; starting
            // them here makes these the only passes touching the seeded rows.
            IHostedService[] transmitters =
            [
                ActivatorUtilities.CreateInstance<VehicleEventTransmitter>(factory.Services),
                ActivatorUtilities.CreateInstance<VehicleTelemetryTransmitter>(factory.Services)
            ];
            foreach (var transmitter in transmitters) await transmitter.StartAsync(CancellationToken.None);
            string[] passes = ["SaveVehicleEvents", "SaveVehicleTelemetry"];
            // Waits at most 60 × 500 ms. On hub failure it waits until both operation names have
            // been answered; otherwise it waits until both seeded rows are gone.
            for (var i = 0; i < 60 && (hubFails ? passes.Except(factory.Answered).Any() : await context.VehicleEvents.AnyAsync(e => e.Id == eventId)
                     || await context.VehicleTelemetry.AnyAsync(t => t.Id == telemetryId)); i++) await Task.Delay(500);
            foreach (var transmitter in transmitters) await transmitter.StopAsync(CancellationToken.None);
            Assert.Empty(passes.Except(factory.Answered)); // each transmitter's pass reached the hub

            // Drops the entities this context added, so the checks below see only what the
            // database holds.
            context.ChangeTracker.Clear();
            var state = await hub.StateAsync();
            // With hubFails false, both rows are deleted and the hub received telemetry and the
            // picked-up event; with true, every check flips.
            Assert.Equal(hubFails, await context.VehicleEvents.AnyAsync(e => e.Id == eventId));
            Assert.Equal(hubFails, await context.VehicleTelemetry.AnyAsync(t => t.Id == telemetryId));
            Assert.Equal(hubFails, state.GetProperty("telemetry").GetInt32() == 0);
            Assert.Equal(hubFails, !state.GetProperty("eventTypes").EnumerateArray().Any(t => t.GetString() == "VEHICLE_PICKED_UP_LOAD"));
        }
        finally
        {
            ServerFactory.ClearAppState();
        }
    }
}
