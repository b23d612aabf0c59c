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
        await using (var older = OpenFile(factory))
        {
            await older.GetService<IMigrator>().MigrateAsync("AddedSiteAndVoxel");
            await older.Database.ExecuteSqlAsync($"INSERT INTO VehicleEvents (Id, Type, Timestamp) VALUES ({idleStart}, {(int)VehicleEventType.VehicleIdleStart}, {DateTime.UtcNow})");
        }

        using var scope = factory.Services.CreateScope();
        var context = scope.ServiceProvider.GetRequiredService<ApplicationDbContext>();
        Assert.Empty((await context.VehicleEvents.SingleAsync(e => e.Id == idleStart)).Properties);
    }

    [Fact]
    public async Task AssetBundleWithoutRegistrationFails()
    {
        ServerFactory.ClearAppState();
        using var factory = new ServerFactory();
        var response = await factory.CreateClient().GetAsync("/api/assetbundles/vehicle/bundle");
        Assert.Equal(HttpStatusCode.InternalServerError, response.StatusCode);
    }
}
