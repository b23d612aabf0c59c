using System.Net.Http.Json;
using System.Text.Json;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.AspNetCore.TestHost;
using Microsoft.Extensions.DependencyInjection;

// Servers share /etc/fenlevan and one Python engine: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Fenlevan.Edge.Tests;

/// <summary>
/// The program as Main joins it, on a fresh SQLite file.
/// </summary>
public class ServerFactory : WebApplicationFactory<Fenlevan.Edge.Server.Program>
{
    public string DatabaseFile { get; } = Path.Combine(Path.GetTempPath(), $"fenlevan-test-{Guid.NewGuid():N}.db");

    public Dictionary<string, string?> Settings { get; } = new();

    protected override void ConfigureWebHost(IWebHostBuilder builder)
    {
        // Python starts once a process: every server of the test run shares one manager.
        builder.ConfigureTestServices(s => s.AddSingleton(Algorithm.PythonFixture.Manager));
        builder.UseSetting("ConnectionStrings:Database", $"Data Source={DatabaseFile}");
        foreach (var (key, value) in Settings)
        {
            builder.UseSetting(key, value);
        }
    }

    /// <summary>
    /// Where the server keeps its state.
    /// </summary>
    public const string StateFolder = "/etc/fenlevan";

    /// <summary>
    /// Forgets the registration: the vehicle starts as a new one.
    /// </summary>
    public static void ClearAppState()
    {
        // A machine that never ran the server has no folder to delete from.
        if (!Directory.Exists(StateFolder)) return;
        foreach (var file in new[] { "clientcredentials.json", "appstate.json" }) File.Delete(Path.Combine(StateFolder, file));
    }

    /// <summary>
    /// Points the hub client at the stand-in hub.
    /// </summary>
    public ServerFactory UseHub(HubProcess hub)
    {
        Settings["GraphQLClient:Endpoint"] = hub.Url + "/graphql";
        Settings["Authentication:Authority"] = hub.Url + "/";
        return this;
    }

    public async Task<JsonElement> GraphQLAsync(string query, object? variables = null)
    {
        var response = await CreateClient().PostAsJsonAsync("/api/graphql", new { query, variables });
        return await response.Content.ReadFromJsonAsync<JsonElement>();
    }

    protected override void Dispose(bool disposing)
    {
        base.Dispose(disposing);
        foreach (var file in new[] { DatabaseFile, DatabaseFile + "-wal", DatabaseFile + "-shm" })
        {
            File.Delete(file);
        }
    }
}
