/*
 * Checks how the edge server prepares its SQLite file on start: a fresh file is fully migrated,
 * and files left at older migrations are brought up to date. OpenFile opens the server's file
 * directly, so a test can migrate it part way and insert rows before the server touches it. Other
 * tests seed app state and a correlation row to check the key kept after a run without a stop
 * event, and check that the asset bundle endpoint fails without a registration.
 */
using System.Net;
using Fenlevan.Edge.Server.Database;
using Fenlevan.Edge.Server.Database.Models;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.Extensions.DependencyInjection;

namespace Fenlevan.Edge.Tests;

public class ServerTests
{
    [Fact]
    public async Task StartMigratesAFreshFileAndAnswersAppVersion()
    {
        using var factory = new ServerFactory();
        var result = await factory.GraphQLAsync("{ appVersion }");
        Assert.False(string.IsNullOrEmpty(result.GetProperty("data").GetProperty("appVersion").GetString()));

        using var scope = factory.Services.CreateScope();
        var context = scope.ServiceProvider.GetRequiredService<ApplicationDbContext>();
        // No pending migrations and no model changes together mean the migrations match the
        // current model.
        Assert.Empty(await context.Database.GetPendingMigrationsAsync());
        Assert.False(context.Database.HasPendingModelChanges());
        // Every table exists: each set queries.
        await context.VehicleTypes.ToListAsync();
        await context.VehicleTelemetry.ToListAsync();
        await context.VehicleEvents.ToListAsync();
        await context.VehicleEventCorrelations.ToListAsync();
        await context.Sites.ToListAsync();
        await context.VoxelMaps.ToListAsync();
        await context.VoxelMapFeatures.ToListAsync();
        await context.Users.ToListAsync();
        await context.LocalizationSessions.ToListAsync();

        // The bundle columns the site migration creates are the ones the model reads.
        var bundle = new AssetBundle(Guid.NewGuid(), "http://127.0.0.1/bundle", "application/octet-stream", "v1");
        // Storing and then reading back with a cleared tracker makes the ETag come from the
        // Bundle_ETag column, not from the tracked instance.
        context.AssetBundles.Add(bundle);
        await context.SaveChangesAsync();
        context.ChangeTracker.Clear();
        Assert.Equal("v1", (await context.AssetBundles.SingleAsync()).Bundle.ETag);
    }

    /// <summary>
    /// The server's database file, before the server starts.
    /// </summary>
    private static ApplicationDbContext OpenFile(ServerFactory factory) =>
        new(new DbContextOptionsBuilder<ApplicationDbContext>().UseSqlite($"Data Source={factory.DatabaseFile};Pooling=false", o => o.MigrationsHistoryTable("migrations_history")).Options);

    [Fact]
    public async Task StartMigratesAFileWhoseEventsPredateEventProperties()
    {
        using var factory = new ServerFactory();
        var idleStart = Guid.NewGuid();
        // Disposing this context before the server's scope is created, with pooling off in
        // OpenFile, releases the file before the server migrates it.
        await using (var older = OpenFile(factory))
        {
            // Stops at AddedSiteAndVoxel; the insert names only Id, Type and Timestamp, so
            // Properties can only take what a later migration gives existing rows, which must read
            // back as empty.
            await older.GetService<IMigrator>().MigrateAsync("AddedSiteAndVoxel");
            await older.Database.ExecuteSqlAsync($"INSERT INTO VehicleEvents (Id, Type, Timestamp) VALUES ({idleStart}, {(int)VehicleEventType.VehicleIdleStart}, {DateTime.UtcNow})");
        }

        // Resolving services starts the server, which applies the remaining migrations to the
        // prepared file.
        using var scope = factory.Services.CreateScope();
        var context = scope.ServiceProvider.GetRequiredService<ApplicationDbContext>();
        Assert.Empty((await context.VehicleEvents.SingleAsync(e => e.Id == idleStart)).Properties);
    }

    [Fact]
    public async Task StartMigratesAFileWhoseVehicleTypesPredateBundles()
    {
        using var factory = new ServerFactory();
        await using (var older = OpenFile(factory))
        {
            // Stops before AddedSiteAndVoxel and adds a VehicleType row without an AssetBundleId,
            // which that migration's DELETE removes.
            await older.GetService<IMigrator>().MigrateAsync("AddVehicleEvents");
            await older.Database.ExecuteSqlAsync($"INSERT INTO VehicleType (Id, Name) VALUES ({Guid.NewGuid()}, {"Reach truck"})");
        }

        using var scope = factory.Services.CreateScope();
        var context = scope.ServiceProvider.GetRequiredService<ApplicationDbContext>();
        Assert.Empty(await context.Database.GetPendingMigrationsAsync());
        // The types are fetched again, with their bundles, when the table is empty.
        Assert.Empty(await context.VehicleTypes.ToListAsync());
    }

    [Fact]
    public async Task StartAfterARunWithoutItsStopEventKeepsTheNewStartsCorrelationKey()
    {
        // A run that ended without its stop event leaves its start's key and a powered-on state.
        var previousStart = Guid.NewGuid();
        Directory.CreateDirectory(ServerFactory.StateFolder);
        // IsPoweredOn true stands for a run that ended without writing its stop event.
        await File.WriteAllTextAsync(Path.Combine(ServerFactory.StateFolder, "appstate.json"), """{ "IsPoweredOn": true }""");
        try
        {
            using var factory = new ServerFactory();
            await using (var previousRun = OpenFile(factory))
            {
                await previousRun.Database.MigrateAsync();
                // Stores the previous run's ApplicationStarted key, which the server finds on
                // start.
                previousRun.VehicleEventCorrelations.Add(new VehicleEventCorrelation(VehicleEventType.ApplicationStarted, previousStart));
                await previousRun.SaveChangesAsync();
            }

            using var scope = factory.Services.CreateScope();
            var context = scope.ServiceProvider.GetRequiredService<ApplicationDbContext>();
            Server.Modules.Models.VehicleEvent? started;
            // Polls up to 300 times, 100 ms apart (about 30 s), for the start event; AsNoTracking
            // makes each try read the database afresh.
            for (var wait = 0; (started = await context.VehicleEvents.AsNoTracking().SingleOrDefaultAsync(e => e.Type == VehicleEventType.ApplicationStarted)) is null && wait < 300; wait++)
            {
                await Task.Delay(100);
            }

            Assert.NotNull(started);
            // The stop event written for the unfinished run carries the previous start's key.
            Assert.Equal(previousStart, (await context.VehicleEvents.SingleAsync(e => e.Type == VehicleEventType.ApplicationStopped)).CorrelationKey);
            var correlation = await context.VehicleEventCorrelations.AsNoTracking().SingleOrDefaultAsync(c => c.Type == VehicleEventType.ApplicationStarted);
            // The stored correlation must now hold the new start's key, not previousStart.
            Assert.Equal(started.CorrelationKey, correlation?.CorrelationKey);
        }
        finally
        {
            // Clears the seeded app state so later tests do not start powered on.
            ServerFactory.ClearAppState();
        }
    }

    [Fact]
    public async Task AssetBundleWithoutRegistrationFails()
    {
        // Cleared first so no state left by another test is present before the request.
        ServerFactory.ClearAppState();
        using var factory = new ServerFactory();
        var response = await factory.CreateClient().GetAsync("/api/assetbundles/vehicle/bundle");
        Assert.Equal(HttpStatusCode.InternalServerError, response.StatusCode);
    }
}
