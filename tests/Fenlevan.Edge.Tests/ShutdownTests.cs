/*
 * Checks that the shutdown mutation queries logind and powers off only when allowed, using a mock
 * logind on a per-process bus directory. Each case stops any leftover mock, starts one answering
 * CanPowerOff with the given value, runs the mutation on a Production host and compares the calls
 * the mock logged.
 */
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Microsoft.AspNetCore.Hosting;

namespace Fenlevan.Edge.Tests;

public class ShutdownTests
{
    /// <summary>
    /// The process id keeps concurrent test processes from sharing one bus directory.
    /// </summary>
    private static readonly string Dir = Path.Combine(Path.GetTempPath(), $"fenlevan-logind-{Environment.ProcessId}");

    // Before any D-Bus use in this process (Tmds.DBus reads it once): the mock's bus, never a real logind.
    [ModuleInitializer]
    internal static void UseMockSystemBus() => Environment.SetEnvironmentVariable("DBUS_SYSTEM_BUS_ADDRESS", $"unix:path={Dir}/bus");

    private sealed class ProductionServer : ServerFactory
    {
        protected override void ConfigureWebHost(IWebHostBuilder builder)
        {
            base.ConfigureWebHost(builder);
            // The Production environment selects the logind-backed shutdown path.
            builder.UseEnvironment("Production");
        }
    }

    private static void Mock(params string[] args)
    {
        var dir = AppContext.BaseDirectory;
        while (!Directory.Exists(Path.Combine(dir, "stubs/dbus"))) dir = Path.GetDirectoryName(dir)!;
        using var process = Process.Start("bash", [Path.Combine(dir, "stubs/dbus/start-logind-mock.sh"), .. args])!;
        process.WaitForExit();
    }

    [Theory]
    [InlineData("yes", new[] { "CanPowerOff", "PowerOff False" })]
    [InlineData("no", new[] { "CanPowerOff" })]
    public async Task ShutdownAsksLogindAndPowersOffOnlyWhenAllowed(string canPowerOff, string[] calls)
    {
        // Stops any mock left over from an earlier run before starting a fresh one.
        Mock("--stop", Dir);
        Mock(Dir, canPowerOff);
        try
        {
            using var server = new ProductionServer();
            var result = await server.GraphQLAsync("mutation { shutdownSystem { isSuccess } }");
            Assert.True(result.GetProperty("data").GetProperty("shutdownSystem").GetProperty("isSuccess").GetBoolean(), result.ToString());
            // Split(' ', 2)[1] drops each log line's first field and keeps the call and its
            // arguments.
            Assert.Equal(calls, File.ReadAllLines(Path.Combine(Dir, "logind.log")).Select(l => l.Split(' ', 2)[1]));
        }
        finally
        {
            Mock("--stop", Dir);
            Directory.Delete(Dir, true);
        }
    }
}
