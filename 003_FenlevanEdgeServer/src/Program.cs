using Microsoft.AspNetCore;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;
using Serilog;
using System.Threading.Tasks;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Fenlevan.Edge.Server.Helpers;
using Fenlevan.Edge.Server.Authentication;
using Fenlevan.Edge.Server.Authorization;
using Fenlevan.Edge.Server.Database;
using Fenlevan.Edge.Server.Endpoints;
using Fenlevan.Edge.Server.Extensions;
using Fenlevan.Edge.Server.GraphQL;
using Fenlevan.Edge.Server.Options;
using FluentValidation;

namespace Fenlevan.Edge.Server;

/// <summary>
/// Shutdown hook for application components. Order is unsigned, so it can never be negative.
/// </summary>
internal interface IApplicationShutdown
{
    uint Order { get; }

    public Task ShutdownAsync();
}

public class Program
{
    public static async Task Main(string[] args)
    {
        var builder = WebApplication.CreateBuilder(args);

        builder.Services.AddSerilog((_, configuration) => configuration.ReadFrom.Configuration(builder.Configuration));
        builder.Services.AddOptions<FeatureFlags>().BindConfiguration(FeatureFlags.SECTION_NAME);
        builder.Services.AddSingleton<IValidator<AuthenticationOptions>, AuthenticationOptionsValidator>();
        builder.Services.AddOptions<AuthenticationOptions>().BindConfiguration(AuthenticationOptions.SectionName).ValidateFluently().ValidateOnStart();

        builder.AddDatabase();
        builder.AddAuthorizationServices();
        builder.AddGraphQLServer();

        var app = builder.Build();

        foreach (var startup in app.Services.GetServices<IApplicationStartup>().OrderBy(x => x.Order))
        {
            await startup.StartupAsync(app.Lifetime.ApplicationStopping);
        }

        app.UseWebSockets();
        app.MapGraphQLEndpoints();
        app.MapAssetBundleEndpoints();

        await app.RunAsync();

        foreach (var shutdown in app.Services.GetServices<IApplicationShutdown>().OrderBy(x => x.Order))
        {
            await shutdown.ShutdownAsync();
        }
    }
}
