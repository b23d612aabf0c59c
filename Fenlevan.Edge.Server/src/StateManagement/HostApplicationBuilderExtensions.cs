/*
 * Registers AppStateManager once as a singleton and hands that same instance to the host as its
 * hosted service, so the injected manager and the running loop share one instance. IAppState
 * resolves to a singleton StateRepository.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Fenlevan.Edge.Server.StateManagement.Models;

namespace Fenlevan.Edge.Server.StateManagement;

internal static class HostApplicationBuilderExtensions
{
    public static IHostApplicationBuilder AddStateManagement(this IHostApplicationBuilder builder)
    {
        builder.Services.AddSingleton<AppStateManager>();
        builder.Services.AddHostedService(sp => sp.GetRequiredService<AppStateManager>());
        builder.Services.AddSingleton<IAppState, StateRepository>();

        return builder;
    }
}
