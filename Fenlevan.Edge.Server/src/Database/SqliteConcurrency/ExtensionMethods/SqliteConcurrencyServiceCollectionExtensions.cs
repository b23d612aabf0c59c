using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Fenlevan.Edge.Server.Database.SqliteConcurrency.Models;

namespace Fenlevan.Edge.Server.Database.SqliteConcurrency.ExtensionMethods;

/// <summary>
/// Extension methods for adding concurrent SQLite support to DbContext
/// </summary>
public static class SqliteConcurrencyServiceCollectionExtensions
{
    /// <summary>
    /// Adds a concurrent SQLite DbContext with ExecutionStrategy for handling busy conditions
    /// </summary>
    public static IServiceCollection AddConcurrentSqliteDbContext<TContext>(
        this IServiceCollection services,
        string connectionString,
        Action<SqliteConcurrencyOptions>? configure = null,
        ServiceLifetime contextLifetime = ServiceLifetime.Scoped)
        where TContext : DbContext
    {
        // With the default Scoped lifetime, each request scope gets its own context instance.
        services.AddDbContext<TContext>((provider, options) =>
        {
            // The configure callback is passed through unchanged, including when it is null.
            options.UseSqliteWithConcurrency(connectionString, null, configure);

        }, contextLifetime);

        // Returns the same collection so registrations can be chained.
        return services;
    }
}
