/*
 * Logs hosted-service lifecycle events at Information level, naming the service by its type. Each
 * public generic wrapper takes the ILogger of a hosted service T and passes typeof(T).Name to a
 * matching LoggerMessage method.
 */
#pragma warning disable CA1848 // Use the LoggerMessage delegates

using Microsoft.Extensions.Hosting;

namespace Fenlevan.Edge.Server.Extensions;

internal static partial class LoggerExtensions
{
    /// <summary>
    /// typeof(T).Name is the short type name without its namespace, so a service class Worker logs
    /// "Service Worker starting".
    /// </summary>
    public static void LogServiceStarting<T>(this ILogger<T> logger)
        where T : IHostedService
        => LogServiceStarting((ILogger)logger, typeof(T).Name);

    public static void LogServiceStarted<T>(this ILogger<T> logger)
        where T : IHostedService
        => LogServiceStarted((ILogger)logger, typeof(T).Name);

    public static void LogServiceStopping<T>(this ILogger<T> logger)
        where T : IHostedService
        => LogServiceStopping((ILogger)logger, typeof(T).Name);

    public static void LogServiceStopped<T>(this ILogger<T> logger)
        where T : IHostedService
        => LogServiceStopped((ILogger)logger, typeof(T).Name);

    /// <summary>
    /// The LoggerMessage source generator implements these partial methods and fills the
    /// {ServiceName} placeholder from serviceName.
    /// </summary>
    [LoggerMessage(LogLevel.Information, "Service {ServiceName} starting")]
    private static partial void LogServiceStarting(this ILogger logger, string serviceName);

    [LoggerMessage(LogLevel.Information, "Service {ServiceName} started")]
    private static partial void LogServiceStarted(this ILogger logger, string serviceName);

    [LoggerMessage(LogLevel.Information, "Service {ServiceName} stopping")]
    private static partial void LogServiceStopping(this ILogger logger, string serviceName);

    [LoggerMessage(LogLevel.Information, "Service {ServiceName} stopped")]
    private static partial void LogServiceStopped(this ILogger logger, string serviceName);
}
