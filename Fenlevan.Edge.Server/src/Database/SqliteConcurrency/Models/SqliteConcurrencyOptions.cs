namespace Fenlevan.Edge.Server.Database.SqliteConcurrency.Models;

/// <summary>
/// Configuration options for SQLite concurrency handling
/// </summary>
public class SqliteConcurrencyOptions : IEquatable<SqliteConcurrencyOptions>
{
    /// <summary>
    /// Maximum number of retry attempts for busy database operations.
    /// Default: 3
    /// </summary>
    public int MaxRetryAttempts { get; set; } = 3;

    /// <summary>
    /// Busy timeout - how long to wait before returning SQLITE_BUSY.
    /// Default: 30 seconds
    /// </summary>
    public TimeSpan BusyTimeout { get; set; } = TimeSpan.FromSeconds(30);

    /// <summary>
    /// Command timeout for individual database operations.
    /// Default: 300 seconds (5 minutes)
    /// </summary>
    public int CommandTimeout { get; set; } = 300;

    /// <summary>
    /// WAL (Write-Ahead Logging) auto-checkpoint threshold.
    /// Default: 1000 pages
    /// </summary>
    public int WalAutoCheckpoint { get; set; } = 1000;

    /// <inheritdoc />
    public bool Equals(SqliteConcurrencyOptions? other)
    {
        // Null never equals an options instance, which keeps Equals consistent with the object
        // overload below.
        if (other == null) return false;
        if (ReferenceEquals(this, other)) return true;

        // Every setting takes part in equality, so a new property must be added here and in
        // GetHashCode.
        return MaxRetryAttempts == other.MaxRetryAttempts &&
               BusyTimeout.Equals(other.BusyTimeout) &&
               CommandTimeout == other.CommandTimeout &&
               WalAutoCheckpoint == other.WalAutoCheckpoint;
    }

    /// <inheritdoc />
    public override bool Equals(object? obj)
    {
        if (obj is null) return false;
        if (ReferenceEquals(this, obj)) return true;
        // The exact type check stops a subclass instance from comparing equal to a base instance.
        if (obj.GetType() != GetType()) return false;
        return Equals((SqliteConcurrencyOptions)obj);
    }

    /// <inheritdoc />
    public override int GetHashCode()
    {
        // Combines the same fields Equals compares, so equal options always hash alike.
        return HashCode.Combine(
            MaxRetryAttempts,
            BusyTimeout,
            CommandTimeout,
            WalAutoCheckpoint
        );
    }
}
