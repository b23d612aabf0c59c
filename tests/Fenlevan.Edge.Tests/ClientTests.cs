/*
 * Runs the edge server in memory through ServerFactory and checks its client side: GraphQL queries
 * answered through a HubProcess, an AssetBundle download that breaks off and is retried, a hub
 * failure coming back as GraphQL errors, and the DateTime text sent in SaveVehicleEvents. The
 * tests share the state folder on disk, and one also changes the process-wide TZ variable and
 * restores it in a finally block.
 */
using System.Net;
using System.Text;
using System.Text.Json;
using Fenlevan.Edge.GraphQL;
using Fenlevan.Edge.Server.Database;
using Fenlevan.Edge.Server.Database.Models;
using Fenlevan.Edge.Server.Modules.Models;
using Microsoft.AspNetCore.TestHost;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;

namespace Fenlevan.Edge.Tests;

public class ClientTests
{
    [Fact]
    public async Task CustomersComeSortedAndVehicleTypesAreStoredWithTheirBundles()
    {
        // Removes these two bundle folders left by earlier runs, so a true isDownloaded below
        // comes from downloads made during this test.
        foreach (var dir in new[] { "3001", "3002" }.Select(n => Path.Combine(ServerFactory.StateFolder, "assetbundles", "b7e2c4d1-9f3a-4e08-a1c5-3d6f8b0a" + n)).Where(Directory.Exists))
            Directory.Delete(dir, true);
        using var hub = new HubProcess();
        using var factory = new ServerFactory().UseHub(hub);

        var customers = (await factory.GraphQLAsync("{ customers { id name } }")).GetProperty("data").GetProperty("customers");
        // The names must arrive in exactly this order, so the assertion checks the sorting as well
        // as the content.
        Assert.Equal(["Acme Storage", "Contoso Freight", "Northwind Logistics"], customers.EnumerateArray().Select(c => c.GetProperty("name").GetString()));

        var types = (await factory.GraphQLAsync("{ vehicleTypes { id name assetBundle { isDownloaded } } }")).GetProperty("data").GetProperty("vehicleTypes");
        // Two types are expected, and each must report its bundle downloaded when the query
        // returns.
        Assert.Equal(2, types.GetArrayLength());
        Assert.All(types.EnumerateArray(), t => Assert.True(t.GetProperty("assetBundle").GetProperty("isDownloaded").GetBoolean()));
        using var scope = factory.Services.CreateScope();
        // Counting rows in the database shows that the types were stored, not only passed through
        // to the caller.
        Assert.Equal(2, await scope.ServiceProvider.GetRequiredService<ApplicationDbContext>().VehicleTypes.CountAsync());
    }

    /// <summary>Half of a file, then a reset connection.</summary>
    private sealed class BrokenOffStream : MemoryStream
    {
        /// <summary>
        /// Writes 32 KiB of zeros and then throws, so the target file holds a partial download when
        /// the IOException reaches DownloadAsync's caller.
        /// </summary>
        public override async Task CopyToAsync(Stream destination, int bufferSize, CancellationToken cancellationToken)
        {
            await destination.WriteAsync(new byte[32 * 1024], cancellationToken);
            throw new IOException("Connection reset");
        }
    }

    /// <summary>
    /// Answers every request with 200 OK and the given stream as its body, so the test decides what
    /// the download reads.
    /// </summary>
    private sealed class Answer(Stream body) : HttpMessageHandler
    {
        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken) =>
            Task.FromResult(new HttpResponseMessage(HttpStatusCode.OK) { Content = new StreamContent(body) });
    }

    [Fact]
    public async Task BundleWhoseDownloadBreaksOffIsFetchedAgain()
    {
        var bundle = new AssetBundle(Guid.NewGuid(), "http://127.0.0.1/bundle", "application/octet-stream", "v1");
        try
        {
            await Assert.ThrowsAsync<IOException>(() => bundle.DownloadAsync(new HttpClient(new Answer(new BrokenOffStream()))));
            // The partial 32 KiB file left by the broken download must not count as a downloaded
            // bundle.
            Assert.False(bundle.IsDownloaded());

            await bundle.DownloadAsync(new HttpClient(new Answer(new MemoryStream(new byte[64 * 1024]))));
            // A length of 64 KiB, not 96 KiB (32 + 64), shows that the retry replaced the partial
            // file rather than appending to it.
            Assert.Equal(64 * 1024, bundle.BundleFile.Length);
        }
        finally
        {
            // Runs even when an assertion fails, so the test leaves no bundle folder on disk.
            bundle.BundleFile.Directory!.Delete(true);
        }
    }

    [Fact]
    public async Task HubErrorReachesTheCallerAsAnError()
    {
        using var hub = new HubProcess(fail: true);
        using var factory = new ServerFactory().UseHub(hub);
        var result = await factory.GraphQLAsync("{ customers { id name } }");
        // The errors array must be present and non-empty, and result.ToString() is the message
        // shown if it is not.
        Assert.True(result.TryGetProperty("errors", out var errors) && errors.GetArrayLength() > 0, result.ToString());
    }

    /// <summary>Records what the client sends and refuses it, so no row is deleted as sent.</summary>
    private sealed class Capture(List<string> bodies) : DelegatingHandler
    {
        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            // Reads the body before replying, so the test can inspect the exact JSON the client
            // sent.
            bodies.Add(await request.Content!.ReadAsStringAsync(cancellationToken));
            return new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent("""{"errors":[{"message":"captured"}]}""", Encoding.UTF8, "application/json") };
        }
    }

    [Fact]
    public async Task DateTimeReadBackFromSqliteGoesOutAsTheSameInstantWithAnOffset()
    {
        var bodies = new List<string>();
        using var server = new ServerFactory();
        // Adds Capture to the named GraphQLClient HttpClient, so every request sent through that
        // client is recorded instead of reaching a server.
        using var factory = server.WithWebHostBuilder(b => b.ConfigureTestServices(s => s.AddHttpClient("GraphQLClient").AddHttpMessageHandler(() => new Capture(bodies))));
        using var scope = factory.Services.CreateScope();
        var context = scope.ServiceProvider.GetRequiredService<ApplicationDbContext>();
        // The 250 ms part makes the final equality fail if fractions of a second are lost on the
        // way out.
        var at = new DateTime(2024, 5, 1, 12, 30, 15, 250, DateTimeKind.Utc);
        var stored = new VehicleEvent { Type = Server.Database.Models.VehicleEventType.VehiclePickedUpLoad, Timestamp = at };
        context.VehicleEvents.Add(stored);
        await context.SaveChangesAsync();
        // Without clearing, the query would return the tracked instance with its UTC kind instead
        // of reading the value back from SQLite.
        context.ChangeTracker.Clear();
        var read = await context.VehicleEvents.SingleAsync(e => e.Id == stored.Id);

        // Away from UTC, an unspecified kind must still be read as UTC, not as local time.
        var tz = Environment.GetEnvironmentVariable("TZ");
        // Kolkata is UTC+05:30, so an unspecified 12:30:15.250 taken as local time would go out as
        // 07:00:15.250 UTC and fail the check below; ClearCachedData makes TimeZoneInfo.Local pick
        // up the new TZ.
        Environment.SetEnvironmentVariable("TZ", "Asia/Kolkata");
        TimeZoneInfo.ClearCachedData();
        try
        {
            await factory.Services.GetRequiredService<IGraphQLClient>().SaveVehicleEvents.ExecuteAsync(
                new SaveVehicleEventsInput { IsHistoric = false, VehicleEvents = [read.ToGraphQLInput()] });
        }
        finally
        {
            Environment.SetEnvironmentVariable("TZ", tz);
            // Restoring TZ and clearing the cache again keeps later tests on the original local
            // zone.
            TimeZoneInfo.ClearCachedData();
        }

        // The transmitters may send too: find this event.
        var sent = bodies.Select(b => JsonDocument.Parse(b).RootElement).Where(r => r.GetProperty("operationName").GetString() == "SaveVehicleEvents")
            .SelectMany(r => r.GetProperty("variables").GetProperty("input").GetProperty("vehicleEvents").EnumerateArray())
            .Single(e => e.GetProperty("id").GetGuid() == stored.Id).GetProperty("occurredAt").GetString()!;
        // The text must end with an explicit offset or Z, so the receiver cannot read it in its
        // own local zone.
        Assert.Matches(@"([+-]\d\d:\d\d|Z)$", sent);
        // Parsing back to UTC must give the stored instant exactly, 12:30:15.250 UTC.
        Assert.Equal(at, DateTimeOffset.Parse(sent).UtcDateTime);
    }
}
