/*
 * Registers the database layer: the startup initializer and an ApplicationDbContext on SQLite
 * behind a concurrency wrapper whose retry, timeout and WAL checkpoint settings are fixed here.
 */
using Fenlevan.Edge.Server.Database.SqliteConcurrency;
using Fenlevan.Edge.Server.Database.SqliteConcurrency.Models;
using EntityFramework.Exceptions.Sqlite;

namespace Fenlevan.Edge.Server.Database;

public static class HostApplicationBuilderExtensions
{
    public static IHostApplicationBuilder AddDatabase(this IHostApplicationBuilder builder)
    {
        // Makes ApplicationDbContextInitializer run among the startup tasks, which migrates the
        // database.
        builder.Services.AddTransient<IApplicationStartup, ApplicationDbContextInitializer>();
        
        builder.Services.AddDbContext<ApplicationDbContext>(options =>
        {
            options.UseSqliteWithConcurrency(builder.Configuration.GetConnectionString("Database")!, sqliteOptions =>
            {
                // Migration history lives in migrations_history, which is the table the
                // initializer's pending-migration check reads.
                sqliteOptions.MigrationsHistoryTable("migrations_history");
            }, concurrencyOptions =>
            {
                concurrencyOptions.MaxRetryAttempts = 3;
                concurrencyOptions.BusyTimeout = TimeSpan.FromSeconds(30);
                concurrencyOptions.CommandTimeout = 300;
                concurrencyOptions.WalAutoCheckpoint = 1000;
            });
            
            // Logs include parameter values in development only.
            if (builder.Environment.IsDevelopment())
            {
                options.EnableSensitiveDataLogging();
            }
            
            // Converts database constraint errors into typed exceptions from the
            // EntityFramework.Exceptions library.
            options.UseExceptionProcessor();
        });

        return builder;
    }
}
