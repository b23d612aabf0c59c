using Fenlevan.Edge.Server.Database;
using Fenlevan.Edge.Server.Modules.LoadDetection;
using Fenlevan.Edge.Server.StateManagement.Models;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
namespace Fenlevan.Edge.Tests;
public class ZzScratchInCab
{
    [Fact]
    public async Task ZzScratchInCabRun()
    {
        Environment.SetEnvironmentVariable("SL_STANDIN_LOAD_PERIOD", "80");
        File.Delete("/etc/fenlevan/appstate.json");
        using var factory = new ServerFactory();
        var appState = factory.Services.GetRequiredService<IAppState>();
        await appState.Set(s => s.SetCamera(40000002, c => { c.SetPositioningEnabled(false); c.SetOrientation(Server.GraphQL.Client.Inputs.CameraSetupInput.CameraOrientation.ForwardFacing);
            c.SetForkRoi([new(240, 150), new(720, 150), new(720, 450), new(240, 450)]); }));
        var seg = factory.Services.GetRequiredService<Fenlevan.Edge.Algorithm.Interfaces.IDepthSegmentation>();
        seg.Initialize(3.5f, 0.1f, false);
        var sw = System.Diagnostics.Stopwatch.StartNew();
        seg.ProcessFrame(new float[240 * 150], new byte[240 * 150 * 4], 240, 150, 4);
        File.AppendAllText("/tmp/lt/events.txt", $"one frame {sw.ElapsedMilliseconds} ms\n");
        var engine = ActivatorUtilities.CreateInstance<InCabLoadDetectionEngine>(factory.Services);
        await engine.StartAsync(CancellationToken.None);
        await Task.Delay(100000);
        await engine.StopAsync(CancellationToken.None);
        using var scope = factory.Services.CreateScope();
        foreach (var e in await scope.ServiceProvider.GetRequiredService<ApplicationDbContext>().VehicleEvents.OrderBy(e => e.Timestamp).ToListAsync())
            File.AppendAllText("/tmp/lt/events.txt", $"{e.Timestamp:HH:mm:ss.fff} {e.Type}\n");
    }
}
