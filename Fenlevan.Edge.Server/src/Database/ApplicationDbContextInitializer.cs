/*
 * Runs at startup as an IApplicationStartup with Order 0 and brings the database schema up to
 * date. It checks that it can connect and logs each pending migration. If any are pending, a
 * production SQLite database is copied to a timestamped file first, and then migrations are
 * applied. Any exception is logged as critical and swallowed, so a failed migration does not stop
 * the host from starting.
 */
namespace Fenlevan.Edge.Server.Database;

public class ApplicationDbContextInitializer(ILogger<ApplicationDbContextInitializer> logger, IServiceScopeFactory scopeFactory) : IApplicationStartup
{
    public uint Order => 0;
    
    public async Task StartupAsync(CancellationToken cancellationToken = default)
    {
        // The context is scoped, so a scope is created here because this startup service is
        // resolved outside any request.
        await using var scope = scopeFactory.CreateAsyncScope();
        
        try
        {
            var context = scope.ServiceProvider.GetRequiredService<ApplicationDbContext>();
            
            using var timeout = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
            
            // The 10-second limit applies only to the connection check below; the migration calls
            // use the caller's token without a time limit.
            timeout.CancelAfter(TimeSpan.FromSeconds(10));
            
            var canConnect = await context.Database.CanConnectAsync(timeout.Token);
            
            // When the check fails, no backup is taken, but MigrateAsync still runs.
            if (canConnect)
            {
                var pendingMigrations = (await context.Database.GetPendingMigrationsAsync(cancellationToken)).ToArray();
                
                foreach (var migration in pendingMigrations)
                    logger.LogWarning("Database migration {migration} needs to be applied", migration);

                // The backup runs only when at least one migration is pending, so a normal restart
                // does not create copies.
                if (pendingMigrations.Length > 0)
                    await BackupDatabase(scope, context.Database, cancellationToken);
            }
            
            await context.Database.MigrateAsync(cancellationToken);
        }
        catch (Exception exception)
        {
            logger.LogCritical(exception, "Unexpected exception initializing database");
        }
    }

    private static async Task BackupDatabase(IServiceScope scope, DatabaseFacade database, CancellationToken cancellationToken)
    {
        // A cancelled startup, a provider other than SQLite, or any environment other than
        // Production skips the backup.
        if (cancellationToken.IsCancellationRequested || !database.IsSqlite())
            return;
        
        var environment = scope.ServiceProvider.GetRequiredService<IHostEnvironment>();
        
        if (!environment.IsProduction())
            return;
        
        var timestamp = TimeProvider.System.GetUtcNow().ToString("yyyyMMddHHmmss");

        using var source = database.GetDbConnection() as SqliteConnection;

        if (source == null)
            return;
        
        await source.OpenAsync(cancellationToken);

        var destinationBuilder = new SqliteConnectionStringBuilder(database.GetConnectionString());

        // The backup file sits next to the original, with the timestamp placed before the
        // extension: for example, data.db becomes data_<yyyyMMddHHmmss>.db.
        destinationBuilder.DataSource = destinationBuilder.DataSource.Replace(".db", $"_{timestamp}.db");

        using var destination = new SqliteConnection(destinationBuilder.ConnectionString);

        await destination.OpenAsync(cancellationToken);

        // SQLite's online backup copies the whole open source database into the destination file.
        source.BackupDatabase(destination);
    }
}
