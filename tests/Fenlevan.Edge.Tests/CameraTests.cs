/*
 * End-to-end checks of the camera side of the server through ServerFactory and one separately
 * started server process. They cover health, listing and the MJPEG stream of cameras 40000001 and
 * 40000002, a bad health with no cameras, position, odometer and speed along a circular drive, the
 * GraphQL vehicleStatus subscription, and IdleStateManager's confirmation delays. Tests that
 * change camera settings clear the app state before and again in finally.
 */
using System.Diagnostics;
using System.Net;
using System.Net.Http.Json;
using System.Numerics;
using System.Text.Json;
using Fenlevan.Edge.Server.Hardware;
using Fenlevan.Edge.Server.Modules;
using Fenlevan.Edge.Server.StateManagement.Models;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging.Abstractions;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;
using static Fenlevan.Edge.GraphQL.VehicleMotionState;

namespace Fenlevan.Edge.Tests;

public class CameraTests
{
    [Fact]
    public async Task StandInCamerasAreHealthyListedAndStreamJpeg()
    {
        ServerFactory.ClearAppState();
        using var factory = new ServerFactory();
        // Health is asserted only after camera 40000001 is ready, waiting up to 30 s.
        Assert.True(await factory.Services.GetRequiredService<CameraPool>().WaitForCameraReady(40000001, TimeSpan.FromSeconds(30), CancellationToken.None));
        var client = factory.CreateClient();
        Assert.Equal("ok", await client.GetStringAsync("/api/health"));

        var cameras = (await factory.GraphQLAsync("{ cameras { serialNumber model settings { positioningEnabled } } }")).GetProperty("data").GetProperty("cameras");
        // Sorting makes the check independent of the order GraphQL lists the cameras in.
        Assert.Equal([40000001u, 40000002u], cameras.EnumerateArray().Select(c => c.GetProperty("serialNumber").GetUInt32()).Order());

        using var cancel = new CancellationTokenSource(30000);
        // ResponseHeadersRead returns as soon as the headers arrive, so the endless multipart body
        // can be read piece by piece.
        using var response = await client.GetAsync("/api/camera/40000001/stream?width=960&height=600", HttpCompletionOption.ResponseHeadersRead, cancel.Token);
        Assert.Equal("multipart/x-mixed-replace", response.Content.Headers.ContentType!.MediaType);
        await using var stream = await response.Content.ReadAsStreamAsync(cancel.Token);
        // The buffer is 4 << 20 = 4 MiB and must hold the first part. Once it is full,
        // AsMemory(length) is empty, ReadAsync returns 0, and the loop throws.
        var buffer = new byte[4 << 20];
        int length = 0, start, end = -1;
        do
        {
            // A read of 0 means the stream ended before one whole frame arrived.
            length += await stream.ReadAsync(buffer.AsMemory(length), cancel.Token) switch { 0 => throw new EndOfStreamException(), var n => n };
            // IndexOf returns -1 until the blank line after the part headers arrives, which makes
            // start 3. Start at 4 or more means the JPEG begins there.
            start = buffer.AsSpan(0, length).IndexOf("\r\n\r\n"u8) + 4;
            // end is counted from start, so it is the JPEG's length and stays -1 until the next
            // boundary arrives.
            if (start >= 4) end = buffer.AsSpan(start, length - start).IndexOf("\r\n--frame"u8);
        } while (end < 0);
        using var image = Image.Load<Rgb24>(buffer.AsSpan(start, end));
        Assert.Equal((960, 600), (image.Width, image.Height));
        // These are the green values of the middle row. A spread over 40 rules out a flat frame.
        var row = Enumerable.Range(0, image.Width).Select(x => image[x, image.Height / 2].G).ToArray();
        Assert.True(row.Max() - row.Min() > 40, "the frame shows the textured scene");
    }

    [Fact]
    public async Task HealthIsBadWhenTheStandInReportsNoCamera()
    {
        // The stand-in reads its cameras once a process: a server of its own.
        var url = HubProcess.FreeLoopbackUrl();
        // A unique temporary database keeps this server apart from the others.
        var db = Path.Combine(Path.GetTempPath(), $"fenlevan-test-{Guid.NewGuid():N}.db");
        var start = new ProcessStartInfo("dotnet", ["Fenlevan.Edge.Server.dll", "--urls", url, $"--ConnectionStrings:Database=Data Source={db}"])
            { WorkingDirectory = AppContext.BaseDirectory, Environment = { ["SL_STANDIN_CAMERAS"] = "," } };
        using var process = Process.Start(start)!;
        try
        {
            using var http = new HttpClient();
            // Polls every 500 ms. At i = 120 the filter stops catching, so a server that never
            // answers fails after about a minute.
            for (var i = 0; ; i++)
            {
                // Any HTTP answer, even an error status, ends the wait, because only a connection
                // failure throws.
                try { await http.GetAsync(url + "/api/health"); break; }
                catch (HttpRequestException) when (i < 120) { await Task.Delay(500); }
            }
            await Task.Delay(3000); // past a pass of the camera pool
            var response = await http.GetAsync(url + "/api/health");
            // The health endpoint answers 404 with the body "bad".
            Assert.Equal(HttpStatusCode.NotFound, response.StatusCode);
            Assert.Equal("bad", await response.Content.ReadAsStringAsync());
        }
        finally
        {
            process.Kill(true);
            await process.WaitForExitAsync();
            // The SQLite -wal and -shm files go with the database. File.Delete does not throw for
            // a file that is absent.
            foreach (var file in new[] { db, db + "-wal", db + "-shm" }) File.Delete(file);
        }
    }

    [Fact]
    public async Task PositionAndOdometryFollowTheStandInCircle()
    {
        ServerFactory.ClearAppState();
        using var factory = new ServerFactory { Settings = { ["FeatureFlags:PoseCorrection"] = "1" } };
        var appState = factory.Services.GetRequiredService<IAppState>();
        try
        {
            // Positioning is enabled on camera 40000001, the one whose track the test follows.
            await appState.Set(s => s.SetCamera(40000001, c => c.SetPositioningEnabled(true)), true);
            // Over 4 s or more of driving (the stand-in stops now and then).
            var samples = new List<(double T, Vector3 P, long Odometer, long Kph)>();
            var clock = Stopwatch.StartNew();
            // 17 samples 250 ms apart span 16 intervals, at least 4 s. Any reading that is not
            // Moving clears the list, so the samples cover one unbroken drive.
            while (samples.Count < 17)
            {
                Assert.True(clock.Elapsed < TimeSpan.FromSeconds(90), "the vehicle never drove for 4 s");
                await Task.Delay(250);
                if (appState.VehicleMotionState != Moving) { samples.Clear(); continue; }
                samples.Add((clock.Elapsed.TotalSeconds, appState.VehicleTranslation, appState.OdometryDistance, appState.SpeedKph));
            }

            // The rear camera rides 0.8 m behind the vehicle on its 3 m circle.
            var (a, b, c) = (samples[0], samples[8], samples[16]);
            // The points are projected onto the ground plane, X and Z, since y is down.
            Vector2 A = new(a.P.X, a.P.Z), B = new(b.P.X, b.P.Z), C = new(c.P.X, c.P.Z);
            var cross = MathF.Abs((B.X - A.X) * (C.Y - A.Y) - (B.Y - A.Y) * (C.X - A.X));
            // Uses R = abc / (4 · area), where cross is twice the area. For a 3-4-5 triangle,
            // cross = 12 and R = 60 / 24 = 2.5.
            var radius = (A - B).Length() * (B - C).Length() * (C - A).Length() / (2 * cross);
            // The range brackets √(3² + 0.8²) ≈ 3.105 m, the radius of a point 0.8 m behind the
            // centre of a 3 m circle along its heading.
            Assert.InRange(radius, 3.05f, 3.16f);
            // The arc over the chord AC is 2R·asin(|AC| / 2R), in millimetres to match the
            // odometer.
            var arcMm = 2 * radius * MathF.Asin((A - C).Length() / (2 * radius)) * 1000;
            Assert.InRange(c.Odometer - a.Odometer, arcMm * 0.9f, arcMm * 1.1f);
            // Converts millimetres to metres, divides by seconds, and multiplies by 3.6 to get
            // km/h. It is rounded as SpeedKph is and allowed ±1.
            var kph = (long)Math.Round(arcMm / 1000 / (c.T - a.T) * 3.6);
            Assert.InRange(c.Kph, kph - 1, kph + 1);
        }
        finally
        {
            ServerFactory.ClearAppState();
        }
    }

    [Fact]
    public async Task VehicleStatusSubscriptionFollowsTheStandInCamera()
    {
        ServerFactory.ClearAppState();
        using var factory = new ServerFactory { Settings = { ["FeatureFlags:PoseCorrection"] = "1" } };
        try
        {
            await factory.Services.GetRequiredService<IAppState>().Set(s => s.SetCamera(40000001, c => c.SetPositioningEnabled(true)), true);
            using var request = new HttpRequestMessage(HttpMethod.Post, "/api/graphql")
                { Content = JsonContent.Create(new { query = "subscription { vehicleStatus { odometer translation { x y z } } }" }) };
            // Asking for text/event-stream makes the subscription answer as server-sent events.
            request.Headers.Accept.ParseAdd("text/event-stream");
            using var cancel = new CancellationTokenSource(TimeSpan.FromSeconds(90));
            using var response = await factory.CreateClient().SendAsync(request, HttpCompletionOption.ResponseHeadersRead, cancel.Token);
            using var reader = new StreamReader(await response.Content.ReadAsStreamAsync(cancel.Token));

            async Task<(long Odometer, Vector3 P)> NextAsync()
            {
                string line;
                // Lines other than data lines are skipped, and [5..] drops the "data:" prefix.
                do line = await reader.ReadLineAsync(cancel.Token) ?? throw new EndOfStreamException(); while (!line.StartsWith("data:"));
                var status = JsonDocument.Parse(line[5..]).RootElement.GetProperty("data").GetProperty("vehicleStatus");
                var p = status.GetProperty("translation");
                return (status.GetProperty("odometer").GetInt64(), new(p.GetProperty("x").GetSingle(), p.GetProperty("y").GetSingle(), p.GetProperty("z").GetSingle()));
            }

            // Over a metre or more of driving the translation moves about as far as the odometer counts.
            var first = await NextAsync();
            var last = first;
            while (last.Odometer - first.Odometer < 1000) last = await NextAsync();
            // The straight distance per metre of odometer must lie within 10 % of 1.
            Assert.InRange(Vector3.Distance(first.P, last.P) * 1000 / (last.Odometer - first.Odometer), 0.9f, 1.1f);
        }
        finally
        {
            ServerFactory.ClearAppState();
        }
    }

    [Fact]
    public async Task IdleStartsWhenStandingStillIsConfirmedAndEndsWhenMoving()
    {
        var changes = new List<Fenlevan.Edge.GraphQL.VehicleMotionState>();
        using var idle = new IdleStateManager(NullLogger<IdleStateManager>.Instance, null!);
        // The callback records each change under a lock.
        idle.MotionStateChangedAsync = s => { lock (changes) changes.Add(s); return Task.CompletedTask; };

        // Reports a state and waits, at most a minute, for the change it brings: the seconds it took.
        async Task<double> ConfirmAsync(Fenlevan.Edge.GraphQL.VehicleMotionState state)
        {
            // Keeps the count before reporting, so a new entry marks the change that report
            // brought.
            var (count, clock) = (changes.Count, Stopwatch.StartNew());
            await idle.UpdateMotionStateAsync(state);
            while (changes.Count == count && clock.Elapsed < TimeSpan.FromMinutes(1)) await Task.Delay(50);
            return clock.Elapsed.TotalSeconds;
        }

        // Moving is confirmed only after about 5 s.
        Assert.InRange(await ConfirmAsync(Moving), 4.9, 60);
        Assert.InRange(await ConfirmAsync(Static), 14.9, 60); // standing still is confirmed after 15 s, not before
        Assert.InRange(await ConfirmAsync(Moving), 4.9, 60);
        // Each report brings exactly one change, in order.
        Assert.Equal([Moving, Static, Moving], changes);
    }
}
