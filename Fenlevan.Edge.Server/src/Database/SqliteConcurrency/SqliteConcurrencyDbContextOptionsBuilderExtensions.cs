/*
 * Configures an EF Core SQLite context so that concurrent writers wait and retry instead of
 * failing at once. The options are filled first from the caller's callback and then used in two
 * places: the provider settings, and a connection interceptor. The interceptor runs on every
 * opened connection to set the busy timeout, the WAL checkpoint interval and WAL journaling.
 */
using System.Data.Common;
using Microsoft.EntityFrameworkCore.Diagnostics;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Storage;
using Fenlevan.Edge.Server.Database.SqliteConcurrency.Models;

namespace Fenlevan.Edge.Server.Database.SqliteConcurrency;

/// <summary>
/// SQLite with WAL journaling, a busy timeout and retries of operations that found the database busy or locked.
/// </summary>
public static class SqliteConcurrencyDbContextOptionsBuilderExtensions
{
    public static DbContextOptionsBuilder UseSqliteWithConcurrency(this DbContextOptionsBuilder options, string connectionString,
        Action<SqliteDbContextOptionsBuilder>? sqliteOptions, Action<SqliteConcurrencyOptions>? configure)
    {
        var concurrencyOptions = new SqliteConcurrencyOptions();
        // Defaults come from SqliteConcurrencyOptions; a null callback keeps them.
        configure?.Invoke(concurrencyOptions);

        options.UseSqlite(connectionString, sqlite =>
        {
            sqlite.CommandTimeout(concurrencyOptions.CommandTimeout);
            sqlite.ExecutionStrategy(dependencies => new BusyRetryExecutionStrategy(dependencies, concurrencyOptions.MaxRetryAttempts));
            // Runs after the command timeout and retry strategy are set, so the caller's SQLite
            // options can override both.
            sqliteOptions?.Invoke(sqlite);
        });

        return options.AddInterceptors(new ConnectionInterceptor(concurrencyOptions));
    }

    /// <summary>
    /// Retries at most maxRetryCount times, with the base class's delays capped at one second.
    /// </summary>
    private sealed class BusyRetryExecutionStrategy(ExecutionStrategyDependencies dependencies, int maxRetryCount)
        : ExecutionStrategy(dependencies, maxRetryCount, TimeSpan.FromSeconds(1))
    {
        // SQLITE_BUSY (5) and SQLITE_LOCKED (6).
        protected override bool ShouldRetryOn(Exception exception) => exception is SqliteException { SqliteErrorCode: 5 or 6 };
    }

    private sealed class ConnectionInterceptor(SqliteConcurrencyOptions concurrencyOptions) : DbConnectionInterceptor
    {
        public override void ConnectionOpened(DbConnection connection, ConnectionEndEventData eventData) => Configure(connection);

        public override Task ConnectionOpenedAsync(DbConnection connection, ConnectionEndEventData eventData, CancellationToken cancellationToken = default)
        {
            Configure(connection);
            return Task.CompletedTask;
        }

        /// <summary>
        /// Runs on every connection as it opens, because the busy timeout and checkpoint setting
        /// belong to the native connection; a busy timeout of 5 seconds becomes 5000 milliseconds.
        /// </summary>
        private void Configure(DbConnection connection)
        {
            var handle = ((SqliteConnection)connection).Handle;
            SQLitePCL.raw.sqlite3_busy_timeout(handle, (int)concurrencyOptions.BusyTimeout.TotalMilliseconds);
            SQLitePCL.raw.sqlite3_wal_autocheckpoint(handle, concurrencyOptions.WalAutoCheckpoint);
            using var command = connection.CreateCommand();
            command.CommandText = "PRAGMA journal_mode = WAL;";
            command.ExecuteNonQuery();
        }
    }
}
