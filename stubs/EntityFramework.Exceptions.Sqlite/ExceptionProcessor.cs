// Stand-in for EntityFramework.Exceptions.Sqlite (not served): UseExceptionProcessor() turns SQLite
// constraint failures on save into typed exceptions.
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Diagnostics;

namespace EntityFramework.Exceptions.Common
{
    public class UniqueConstraintException(string message, Exception inner) : DbUpdateException(message, inner);

    public class CannotInsertNullException(string message, Exception inner) : DbUpdateException(message, inner);

    public class ReferenceConstraintException(string message, Exception inner) : DbUpdateException(message, inner);
}

namespace EntityFramework.Exceptions.Sqlite
{
    using EntityFramework.Exceptions.Common;

    public static class ExceptionProcessorExtensions
    {
        public static DbContextOptionsBuilder UseExceptionProcessor(this DbContextOptionsBuilder builder)
            => builder.AddInterceptors(new ExceptionProcessorInterceptor());
    }

    internal sealed class ExceptionProcessorInterceptor : SaveChangesInterceptor
    {
        // SQLite extended result codes of SQLITE_CONSTRAINT (19).
        private const int ForeignKey = 787, NotNull = 1299, PrimaryKey = 1555, Unique = 2067;

        public override void SaveChangesFailed(DbContextErrorEventData eventData) => Translate(eventData.Exception);

        public override Task SaveChangesFailedAsync(DbContextErrorEventData eventData, CancellationToken cancellationToken = default)
        {
            Translate(eventData.Exception);
            return Task.CompletedTask;
        }

        private static void Translate(Exception exception)
        {
            if (exception is not DbUpdateException { InnerException: SqliteException { SqliteErrorCode: 19 } sqlite })
            {
                return;
            }

            Exception? typed = sqlite.SqliteExtendedErrorCode switch
            {
                Unique or PrimaryKey => new UniqueConstraintException(sqlite.Message, exception),
                NotNull => new CannotInsertNullException(sqlite.Message, exception),
                ForeignKey => new ReferenceConstraintException(sqlite.Message, exception),
                _ => null,
            };
            if (typed is not null)
            {
                throw typed;
            }
        }
    }
}
