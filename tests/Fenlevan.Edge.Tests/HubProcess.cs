using System.Diagnostics;
using System.Net;
using System.Net.Http.Json;
using System.Net.Sockets;
using System.Text.Json;

namespace Fenlevan.Edge.Tests;

/// <summary>
/// The stand-in hub as a child process on a free loopback port.
/// </summary>
public sealed class HubProcess : IDisposable
{
    private readonly Process _process;
    public string Url { get; }

    public HubProcess(bool fail = false)
    {
        Url = FreeLoopbackUrl();
        var dir = AppContext.BaseDirectory;
        while (!Directory.Exists(Path.Combine(dir, "stubs/hub"))) dir = Path.GetDirectoryName(dir)!;
        // The test project builds the hub beside itself: bin/<configuration>/net10.0 of each.
        var output = Path.GetRelativePath(Path.Combine(dir, "tests/Fenlevan.Edge.Tests"), AppContext.BaseDirectory);
        var start = new ProcessStartInfo("dotnet", [Path.Combine(dir, "stubs/hub", output, "Hub.dll"), "--urls", Url]);
        start.Environment["HUB_FAIL"] = fail ? "1" : "0";
        _process = Process.Start(start)!;
        using var http = new HttpClient();
        for (var i = 0; ; i++)
        {
            // A first GraphQL answer (an error too, under HUB_FAIL) means the hub's schema is built.
            try { http.PostAsJsonAsync(Url + "/graphql", new { query = "{ __typename }" }).Result.Dispose(); break; }
            catch (Exception) when (i < 240) { }
            Thread.Sleep(500);
        }
    }

    /// <summary>
    /// An http address on a loopback port that is free now.
    /// </summary>
    public static string FreeLoopbackUrl()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var url = $"http://127.0.0.1:{((IPEndPoint)listener.LocalEndpoint).Port}";
        listener.Stop();
        return url;
    }

    public async Task<JsonElement> StateAsync() => await new HttpClient().GetFromJsonAsync<JsonElement>(Url + "/state");

    public void Dispose() => _process.Kill(true);
}
