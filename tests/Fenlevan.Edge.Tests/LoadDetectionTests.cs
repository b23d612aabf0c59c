/*
 * Drives both load detection engines with synthetic frames and checks the pickup and dropoff
 * events they store in the database. Further tests check that vehicle setup stores the fork height
 * the front camera measures, and that the on-forks engine keeps working after its camera restarts.
 * Frame builds a 32x20 frame with a load at 1 m or empty out to 10 m, Frames joins runs of them,
 * and LoadEventsAsync polls the database for the load events. The AppState collection keeps these
 * tests from running alongside others that share app state.
 */
using System.Reflection;
using Fenlevan.Edge.Algorithm.Interfaces;
using Fenlevan.Edge.Server.Database;
using Fenlevan.Edge.Server.Database.ValueObjects;
using Fenlevan.Edge.Server.Hardware;
using Fenlevan.Edge.Server.Hardware.Models;
using Fenlevan.Edge.Server.Modules.LoadDetection;
using Fenlevan.Edge.Server.Spatial;
using Fenlevan.Edge.Server.StateManagement.Models;
using Fenlevan.Edge.Server.Synchronization.Producers;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using static Fenlevan.Edge.Server.Database.Models.VehicleEventType;
using static Fenlevan.Edge.Server.GraphQL.Client.Inputs.CameraSetupInput.CameraOrientation;

namespace Fenlevan.Edge.Tests;

[Collection("AppState")]
public class LoadDetectionTests
{
    private const int W = 32, H = 20;
    /// <summary>
    /// The region of interest is the whole frame, corner pixels (0, 0) to (31, 19).
    /// </summary>
    private static readonly Vector2[] Roi = [new(0, 0), new(W - 1, 0), new(W - 1, H - 1), new(0, H - 1)];

    /// <summary>A load fills the frame 1 m ahead; without it nothing is nearer than 10 m.</summary>
    private static FrameData Frame(bool load)
    {
        var frame = new FrameData { Resolution = new(W, H), LeftImage = new byte[W * H * 4], DepthMap = new float[W * H], Points = new float[W * H * 4] };
        // An empty frame has infinite depth, so no pixel counts as near.
        Array.Fill(frame.DepthMap, load ? 1f : float.PositiveInfinity);
        for (var i = 0; i < W * H; i++) frame.Points[i * 4 + 2] = load ? 1f : 10f;
        // Marks the image, depth and point buffers as present.
        foreach (var flag in new[] { "HasLeftImage", "HasDepth", "HasPoints" }) typeof(FrameData).GetProperty(flag)!.SetValue(frame, true);
        frame.PopulatePositioning(new Position(CoordinateSystem.RightHandedYDown, System.Numerics.Vector3.Zero, System.Numerics.Quaternion.Identity));
        return frame;
    }

    /// <summary>
    /// For example, Frames((true, 2), (false, 1)) yields loaded, loaded, empty.
    /// </summary>
    private static IEnumerable<FrameData> Frames(params (bool Load, int Count)[] runs) => runs.SelectMany(r => Enumerable.Range(0, r.Count).Select(_ => Frame(r.Load)));

    private static async Task<Server.Database.Models.VehicleEventType[]> LoadEventsAsync(ServerFactory factory, int count)
    {
        // Polls every 500 ms and returns whatever is stored after 121 reads, about a minute, so a
        // failed assertion shows the real list.
        for (var i = 0; ; i++)
        {
            await Task.Delay(500);
            using var scope = factory.Services.CreateScope();
            var events = await scope.ServiceProvider.GetRequiredService<ApplicationDbContext>().VehicleEvents
                .Where(e => e.Type == VehiclePickedUpLoad || e.Type == VehicleDroppedOffLoad).OrderBy(e => e.Timestamp).Select(e => e.Type).ToArrayAsync();
            if (events.Length >= count || i == 120) return events;
        }
    }

    [Fact]
    public async Task InCabTurnsLoadedThenEmptyIntoOnePickupAndOneDropoff()
    {
        ServerFactory.ClearAppState();
        using var factory = new ServerFactory();
        factory.Services.GetRequiredService<IDepthSegmentation>().Initialize(3.5f, 0.1f, false);
        var engine = ActivatorUtilities.CreateInstance<InCabLoadDetectionEngine>(factory.Services);
        var eventState = factory.Services.GetRequiredService<VehicleEventState>();
        // Window 60 at ratio 0.8: 40 loaded frames, and later 20 empty ones, are spikes that change nothing.
        foreach (var frame in Frames((true, 40), (false, 60), (true, 60), (false, 20), (true, 20), (false, 60)))
            await engine.ProcessFrameAsync(frame, Roi, eventState);
        Assert.Equal([VehiclePickedUpLoad, VehicleDroppedOffLoad], await LoadEventsAsync(factory, 2));
    }

    [Fact]
    public async Task OnForksTurnsLoadedThenEmptyIntoOnePickupAndOneDropoff()
    {
        ServerFactory.ClearAppState();
        using var factory = new ServerFactory();
        var engine = ActivatorUtilities.CreateInstance<OnForksLoadDetectionEngine>(factory.Services);
        var eventState = factory.Services.GetRequiredService<VehicleEventState>();
        // ProcessFrameAsync is not public, so it is invoked through reflection and its returned
        // Task is awaited.
        var process = typeof(OnForksLoadDetectionEngine).GetMethod("ProcessFrameAsync", BindingFlags.NonPublic | BindingFlags.Instance)!;
        // Majority of 60: 29 loaded frames, and later 30 empty ones, change nothing.
        foreach (var frame in Frames((true, 29), (false, 60), (true, 60), (false, 30), (true, 30), (false, 60)))
            await (Task)process.Invoke(engine, [0u, 0.5f, Roi, frame, eventState])!;
        Assert.Equal([VehiclePickedUpLoad, VehicleDroppedOffLoad], await LoadEventsAsync(factory, 2));
    }

    [Fact]
    public async Task SetupStoresTheForkHeightTheFrontCameraMeasuresInItsForkRegion()
    {
        ServerFactory.ClearAppState();
        const uint front = 40000002;
        Vector2[] tines = [new(300, 540), new(660, 540), new(660, 599), new(300, 599)];
        using var hub = new HubProcess();
        using var factory = new ServerFactory().UseHub(hub);
        var pool = factory.Services.GetRequiredService<CameraPool>();
        try
        {
            // The unconfigured camera measures once it has found the floor (50 frames).
            float? measured = null;
            // Polls up to 120 times at 500 ms. The assignment inside the condition stops the loop
            // at the first non-null height.
            for (var i = 0; i < 120 && (measured = pool.GetDefaultCamera(front)?.GetForkHeight(tines)) == null; i++) await Task.Delay(500);
            // Only the front camera is given a fork region, the tines drawn above.
            var result = await factory.GraphQLAsync("mutation($i: SetupVehicleInput!) { setupVehicle(input: $i) { isSuccess } }", new
            {
                i = new
                {
                    name = "Forks", vehicleTypeId = "3a9d7e10-5b2f-4c61-8d0e-2c4b6a8e2001", siteId = "d4c8a2e6-1b3f-4d5a-9e7c-4f0b2d6a4001", length = 3, width = 1.5, height = 2,
                    cameraSetups = new object[]
                    {
                        new { serialNumber = 40000001, positioningEnabled = true, orientation = "REAR_FACING", offset = new { x = 0.75, y = 2, z = 0.7 } },
                        new { serialNumber = front, positioningEnabled = false, orientation = "FORWARD_FACING", offset = new { x = 0.75, y = 1.2, z = 1.5 }, forkRoi = tines }
                    }
                }
            });
            Assert.True(result.GetProperty("data").GetProperty("setupVehicle").GetProperty("isSuccess").GetBoolean(), result.ToString());

            // The tines' tops lie 1.05 m under the camera (y down), 0.15 m over the floor.
            var stored = factory.Services.GetRequiredService<IAppState>().CameraConfigurations.Single(c => c.SerialNumber == front).ForkHeight;
            // The stored height must match the one measured before setup to within 1 mm.
            Assert.Equal(measured!.Value, stored!.Value, 0.001f);
            Assert.InRange(stored.Value, 1.0f, 1.1f);
        }
        finally
        {
            ServerFactory.ClearAppState();
        }
    }

    [Fact]
    public async Task OnForksRecoversAfterItsSubscriptionEnds()
    {
        ServerFactory.ClearAppState();
        const int front = 40000002;
        // This flag selects OnForksLoadDetectionEngine as the registered ILoadDetectionEngine.
        using var factory = new ServerFactory { Settings = { ["FeatureFlags:LoadDetectionCamera:DetectorType"] = "OnForks" } };
        var appState = factory.Services.GetRequiredService<IAppState>();
        var pool = factory.Services.GetRequiredService<CameraPool>();
        // The stand-in front camera sees the floor 1.2 m below it in the bottom rows: all of it lies
        // within a fork height of 5 m, none within -5 m.
        Task SetFront(Server.GraphQL.Client.Inputs.CameraSetupInput.CameraOrientation orientation, float forkHeight) => appState.Set(s => s.SetCamera(front, c =>
        {
            c.SetPositioningEnabled(false);
            c.SetOrientation(orientation);
            c.SetForkHeight(forkHeight);
            c.SetForkRoi([new(200, 460), new(760, 460), new(760, 599), new(200, 599)]);
        }));
        // With a fork height of 5, the floor counts as a load, which gives the pickup.
        await SetFront(ForwardFacing, 5);
        // The engine Main registers for this detector type runs on its own.
        Assert.IsType<OnForksLoadDetectionEngine>(factory.Services.GetRequiredService<ILoadDetectionEngine>());
        try
        {
            Assert.Equal([VehiclePickedUpLoad], await LoadEventsAsync(factory, 1));
            // Turning the camera round restarts it, which ends the engine's subscription.
            await SetFront(RearFacing, -5);
            // Waits up to 150 × 200 ms = 30 s for the camera to leave Forward mode.
            for (var i = 0; i < 150 && pool.GetMode(front) == CameraInstance.CameraMode.Forward; i++) await Task.Delay(200);
            Assert.NotEqual(CameraInstance.CameraMode.Forward, pool.GetMode(front));
            // Back in Forward mode with -5, nothing counts as a load. The dropoff then shows the
            // engine works again after the restart.
            await SetFront(ForwardFacing, -5);
            Assert.Equal([VehiclePickedUpLoad, VehicleDroppedOffLoad], await LoadEventsAsync(factory, 2));
        }
        finally
        {
            // The server is stopped before the state is cleared.
            factory.Dispose();
            ServerFactory.ClearAppState();
        }
    }
}
