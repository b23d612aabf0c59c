/*
 * Registers an authorization policy named GraphQL-WS and returns the same builder so calls can be
 * chained.
 */
using Microsoft.AspNetCore.Authorization;

namespace Fenlevan.Edge.Server.Authorization;

internal static class HostApplicationBuilderExtensions
{
    public static IHostApplicationBuilder AddAuthorizationServices(this IHostApplicationBuilder builder)
    {
        builder.Services.AddAuthorizationBuilder()
            .AddPolicy("GraphQL-WS", policy => policy.RequireAssertion(ctx =>
            {
                // The assertion returns true for every context, so this policy on its own never
                // denies.
                return true;
            }));

        return builder;
    }
}
