using Fenlevan.Edge.Algorithm;
using Fenlevan.Edge.Algorithm.Interop;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging.Abstractions;
using Xunit;

namespace Fenlevan.Edge.Tests.Algorithm;

/// <summary>
/// The algorithm services as Main joins them (AddEdgeAlgorithm, then PythonManager.Initialize).
/// Python can be initialized once per process only, so every container in the test run (this one
/// and each started server) shares one PythonManager, left running until the process exits.
/// </summary>
public sealed class PythonFixture
{
    public static readonly PythonManager Manager = new(NullLogger<PythonManager>.Instance);

    public ServiceProvider Services { get; }

    public PythonFixture()
    {
        var services = new ServiceCollection();
        services.AddLogging();
        services.AddEdgeAlgorithm();
        services.AddSingleton(Manager);
        Services = services.BuildServiceProvider();
        Services.GetRequiredService<PythonManager>().Initialize();
    }
}

[CollectionDefinition("Python")]
public class PythonCollection : ICollectionFixture<PythonFixture>;
