/*
 * Two tests check mapping against a live camera. The first runs the whole server beside a hub
 * process, seeds the hub with one stale feature, registers a vehicle with a positioning camera and
 * polls the hub until features arrive. It then checks the local feature store. The second drives
 * CameraMappingEngine directly: even frames build a voxel lookup from the true pose, and odd
 * frames are localized from a deliberately offset pose that each accepted result re-bases.
 */
using System.Net.Http.Json;
using System.Numerics;
using Fenlevan.Edge.Algorithm;
using Fenlevan.Edge.Algorithm.Helpers;
using Fenlevan.Edge.Algorithm.Interfaces;
using Fenlevan.Edge.Algorithm.Localize;
using Fenlevan.Edge.Algorithm.Models;
using Fenlevan.Edge.Server.Database;
using Fenlevan.Edge.Server.Database.Models;
using Fenlevan.Edge.Server.Hardware.Models;
using Fenlevan.Edge.Server.Modules.Tracking;
using Fenlevan.Edge.Server.Options;
using Fenlevan.Edge.Server.Spatial;
using Fenlevan.Edge.Tests.Algorithm;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.TestHost;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging.Abstractions;
using sl;
using Position = Fenlevan.Edge.Server.Spatial.Position;

namespace Fenlevan.Edge.Tests;

[Collection("AppState")]
public class MappingTests
{
    private const string SiteId = "d4c8a2e6-1b3f-4d5a-9e7c-4f0b2d6a4001";
    private const uint Serial = 40000001; // the stand-in's rear camera

    private sealed class Server : ServerFactory
    {
        protected override void ConfigureWebHost(IWebHostBuilder builder)
        {
            base.ConfigureWebHost(builder);
            builder.ConfigureTestServices(s =>
            {
                s.AddSingleton(PythonFixture.Manager);
                // The engine is added only when no descriptor for it exists. It is then registered
                // once as a singleton, and the hosted service resolves that same singleton, so a
                // single instance both serves requests and runs in the background.
                if (s.Any(d => d.ServiceType == typeof(CameraMappingEngine))) return; // Main joins it through AddModules
                s.AddSingleton<CameraMappingEngine>();
                s.AddHostedService(sp => sp.GetRequiredService<CameraMappingEngine>());
            });
        }
    }

    [Fact]
    public async Task MappingPassStoresAndUploadsFeaturesAndKeepsNoDeletedHubFeature()
    {
        ServerFactory.ClearAppState();
        // Both intervals are static and shortened to 3 s so store and upload passes run several
        // times inside the polling window; the finally block sets them back because later tests in
        // the process share them.
        VoxelFeatureManager.ServerSyncInterval = VoxelFeatureManager.InternalStoreInterval = TimeSpan.FromSeconds(3);
        using var hub = new HubProcess();
        // Last observed beyond the map's 30-day delete threshold, so the hub reports it deleted.
        var deleted = new { x = 50, y = 50, z = 50, observerHeading = 0, score = 1, descriptor = new double[64], lastObserved = DateTime.UtcNow.AddDays(-60) };
        await new HttpClient().PostAsJsonAsync(hub.Url + "/graphql", new
        {
            query = "mutation($i: SaveVoxelMapFeaturesInput!) { saveVoxelMapFeatures(input: $i) { errors { message } } }",
            variables = new { i = new { siteId = SiteId, voxelMapId = 1, features = new[] { deleted } } }
        });
        // The Settings initializer runs before UseHub adds the endpoint keys, and the base class
        // applies them all when the host is first built, which happens at the first GraphQLAsync
        // call.
        using var factory = new Server { Settings = { ["FeatureFlags:PoseCorrection"] = "1" } }.UseHub(hub);
        try
        {
            // A single rear-facing, positioning-enabled camera with the serial above is what gives
            // the mapping engine frames to work on.
            var setup = await factory.GraphQLAsync("mutation($input: SetupVehicleInput!) { setupVehicle(input: $input) { isSuccess } }", new
            {
                input = new
                {
                    name = "Mapper", vehicleTypeId = "3a9d7e10-5b2f-4c61-8d0e-2c4b6a8e2001", siteId = SiteId, length = 3, width = 1.5, height = 2,
                    cameraSetups = new[] { new { serialNumber = Serial, positioningEnabled = true, orientation = "REAR_FACING", offset = new { x = 0.75, y = 2, z = 0.7 } } }
                }
            });
            Assert.True(setup.GetProperty("data").GetProperty("setupVehicle").GetProperty("isSuccess").GetBoolean(), setup.ToString());

            // Polls at most 240 times every 500 ms (about 120 s) and stops early once the hub
            // holds 100 or more features.
            for (var i = 0; i < 240 && (await hub.StateAsync()).GetProperty("voxelFeatures").GetArrayLength() < 100; i++) await Task.Delay(500);

            Assert.True((await hub.StateAsync()).GetProperty("voxelFeatures").GetArrayLength() >= 100);
            using var scope = factory.Services.CreateScope();
            var context = scope.ServiceProvider.GetRequiredService<ApplicationDbContext>();
            // Counts local rows that are unsynchronized or have no server timestamp.
            Assert.True(await context.VoxelMapFeatures.CountAsync(f => !f.Synchronized || f.ServerTimestamp == null) >= 100);
            // The seeded hub feature sat at x = 50, so any local row there would mean the deleted
            // feature was pulled down.
            Assert.False(await context.VoxelMapFeatures.AnyAsync(f => f.X == 50));
        }
        finally
        {
            VoxelFeatureManager.ServerSyncInterval = TimeSpan.FromMinutes(15);
            VoxelFeatureManager.InternalStoreInterval = TimeSpan.FromMinutes(5);
            ServerFactory.ClearAppState();
        }
    }

    [Fact]
    public async Task LocalizationAgainstAStoredMapCorrectsAWrongStartingPose()
    {
        using var services = new ServiceCollection().AddLogging().AddEdgeAlgorithm().AddSingleton(PythonFixture.Manager).BuildServiceProvider();
        PythonFixture.Manager.Initialize();
        var extractor = services.GetRequiredService<IFeatureExtractor>();
        var flags = Microsoft.Extensions.Options.Options.Create(new FeatureFlags());
        // The two null arguments and the null given to VoxelFeatureManager go unused by this test,
        // which calls only SetLookup and ProcessFrameAsync.
        var engine = new CameraMappingEngine(NullLogger<CameraMappingEngine>.Instance, null!, null!,
            new VoxelFeatureManager(NullLogger<VoxelFeatureManager>.Instance, flags, null!), extractor, services.GetRequiredService<IPoseEstimator>(), flags);

        var camera = new Camera(0);
        var init = new InitParameters { serialNumber = Serial, resolution = RESOLUTION.SVGA };
        Assert.Equal(ERROR_CODE.SUCCESS, camera.Open(ref init)); // the tests run one at a time: no server holds it
        try
        {
            var tracking = new PositionalTrackingParameters();
            Assert.Equal(ERROR_CODE.SUCCESS, camera.EnablePositionalTracking(ref tracking));
            var cam = camera.GetCameraInformation().cameraConfiguration.calibrationParameters.leftCam;
            // 960 × 600 matches the resolution passed to FrameData.Reset and to feature extraction
            // below.
            var intrinsics = new CameraIntrinsic(cam.fx, cam.fy, cam.cx, cam.cy, cam.disto, 960, 600, 1, 1);
            var world = new RuntimeParameters(REFERENCE_FRAME.WORLD);
            // The Mats live outside Grab and are passed by ref, so each call hands back the
            // buffers from the previous one.
            Mat? image = null, points = null, depth = null;
            (FrameData, Position) Grab()
            {
                // Grabs in the WORLD reference frame, then reads the pose in that same frame; that
                // pose serves as ground truth.
                camera.Grab(ref world);
                var pose = new Pose();
                camera.GetPosition(ref pose, REFERENCE_FRAME.WORLD);
                var frame = new FrameData();
                frame.Reset(Guid.Empty, new Resolution(960, 600), DateTime.UtcNow, false);
                frame.PopulateLeftImage(camera, ref image);
                frame.PopulateDepthMap(camera, ref depth);
                frame.PopulateWorldPoint(camera, ref points, null);
                return (frame, new Position(CoordinateSystem.RightHandedYDown, pose.translation, pose.rotation));
            }

            // The stored map: features of every other frame placed by the camera's true pose; the
            // frames between are localized.
            var lookup = new VoxelMap { DimensionResolution = 0.25m, HeadingResolution = 15, DeleteThreshold = TimeSpan.FromDays(30) }.CreateLookup();
            var frames = new List<(FrameData Frame, Position Truth)>();
            for (var i = 0; i < 40; i++)
            {
                var (frame, truth) = Grab();
                // Of 40 grabs, the 20 with even index feed the lookup with their features headed
                // by the true yaw, and the 20 odd ones are kept for localization.
                if (i % 2 == 1) frames.Add((frame, truth));
                else foreach (var f in extractor.ExtractWorldFeatures(frame.LeftImage!, frame.Points!, 960, 600, 4, MatrixUtils.GetYawDegrees(truth.Rotation))) lookup.Update(f);
            }
            // Set after every map frame is added, so each localization queries the complete map.
            engine.SetLookup(lookup);

            // The camera's own pose starts 2 m and 30 degrees off but follows the true motion; an
            // accepted pose re-bases it, as the positioning camera does.
            var (rotation, translation) = (Quaternion.CreateFromYawPitchRoll(MathF.PI / 6, 0, 0), new Vector3(2, 0, 0));
            var fixes = new List<(Position Corrected, Position Truth)>();
            foreach (var (frame, truth) in frames)
            {
                // The reported pose is the truth carried through the current offset: position =
                // rotation·truth + translation, orientation = rotation·truth.Rotation.
                frame.PopulatePositioning(new Position(CoordinateSystem.RightHandedYDown, Vector3.Transform(truth.Translation, rotation) + translation, rotation * truth.Rotation));
                // The frame counts as localized only after a first pose has been accepted.
                frame.IsLocalized = fixes.Count > 0;
                // A null result leaves the offset unchanged, so the next frame keeps the same
                // error.
                if (await engine.ProcessFrameAsync(frame, intrinsics) is not { } corrected) continue;
                fixes.Add((corrected, truth));
                // Solving rotation·truth.Rotation = corrected.Rotation and rotation·truth +
                // translation = corrected makes later frames start from the accepted pose, not the
                // original 2 m / 30° error.
                rotation = corrected.Rotation * Quaternion.Inverse(truth.Rotation);
                translation = corrected.Translation - Vector3.Transform(truth.Translation, rotation);
            }

            // At least 2 of the 20 localized frames must yield a corrected pose.
            Assert.True(fixes.Count >= 2, $"{fixes.Count} fixes");
            foreach (var (fix, actual) in fixes)
            {
                Assert.InRange(Vector3.Distance(fix.Translation, actual.Translation), 0, 0.05f);
                // The angle is 2·acos(|dot|) in degrees; Abs treats q and −q as the same rotation,
                // and Min stops rounding above 1 from giving NaN. A dot of 0.99999 gives about
                // 0.51°, so it must be slightly higher to pass.
                Assert.InRange(2 * MathF.Acos(MathF.Min(1, MathF.Abs(Quaternion.Dot(fix.Rotation, actual.Rotation)))) * 180 / MathF.PI, 0, 0.5f);
            }
        }
        finally
        {
            camera.Close();
        }
    }
}
