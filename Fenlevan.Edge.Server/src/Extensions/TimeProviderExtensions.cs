/*
 * Returns a TimeProvider's current UTC time as a DateTime whose Kind is Utc.
 */
namespace Fenlevan.Edge.Server.Extensions;

internal static class TimeProviderExtensions
{
    public static DateTime GetUtcDateTime(this TimeProvider provider)
        => provider.GetUtcNow().UtcDateTime;
}
