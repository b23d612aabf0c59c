/*
 * Tests the RFID reader against a Python simulator that damages every second tag frame, expecting
 * exactly the three clean EPCs after a 1.5 s read. A second test shows that a null port makes the
 * factory return no reader and the manager report no tags.
 */
using System.Diagnostics;
using Fenlevan.Edge.Server.Modules.RFID;
using Fenlevan.Edge.Server.Modules.RFID.Yanzeo;
using Microsoft.Extensions.Logging.Abstractions;
using Microsoft.Extensions.Options;

namespace Fenlevan.Edge.Tests;

public class RfidTests
{
    private static YanzeoRfidReader Reader(string? port)
        => new(Options.Create(new RfidOptions { Port = port }), NullLogger<YanzeoRfidReader>.Instance);

    [Fact]
    public async Task SimulatedTagsReachGetTagsPastDamagedFrames()
    {
        // Walks up from the build output until the simulator script is found.
        var dir = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(dir, "stubs/rfid/rfid_sim.py"))) dir = Path.GetDirectoryName(dir)!;
        string[] epcs = ["E28011606000020000000001", "E28011606000020000000002", "E28011606000020000000003"];
        // Every second tag frame arrives with a changed EPC byte, so the third tag is only ever read
        // right after a damaged frame, and a reader skipping no check would list damaged EPCs.
        using var sim = Process.Start(new ProcessStartInfo("python3", [Path.Combine(dir, "stubs/rfid/rfid_sim.py"), "--bad-every", "2", .. epcs])
        {
            RedirectStandardOutput = true,
        })!;
        try
        {
            // The simulator's first stdout line is taken as the port the reader opens.
            var manager = new RFIDTagManager(NullLogger<RFIDTagManager>.Instance, new RfidReaderFactory([Reader(await sim.StandardOutput.ReadLineAsync())]));
            await manager.StartAsync(CancellationToken.None);
            await Task.Delay(1500);
            await manager.StopAsync(CancellationToken.None);
            // Tag EPCs are hex-encoded and sorted, so they must equal the three input EPCs
            // exactly, in order, with no damaged variant.
            Assert.Equal(epcs, manager.GetTags(TimeSpan.FromMinutes(1)).Select(t => Convert.ToHexString(t.EPC)).Order());
        }
        finally
        {
            sim.Kill();
        }
    }

    [Fact]
    public async Task NoPortMeansNoReader()
    {
        // A null port gives a factory that creates nothing, and a manager started and stopped with
        // it still returns an empty tag list.
        var factory = new RfidReaderFactory([Reader(null)]);
        Assert.Null(factory.Create());
        var manager = new RFIDTagManager(NullLogger<RFIDTagManager>.Instance, factory);
        await manager.StartAsync(CancellationToken.None);
        await manager.StopAsync(CancellationToken.None);
        Assert.Empty(manager.GetTags(TimeSpan.FromMinutes(1)));
    }
}
