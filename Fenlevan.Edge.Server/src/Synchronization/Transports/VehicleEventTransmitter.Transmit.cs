/*
 * Sends one batch of stored vehicle events to the hub through the GraphQL client and removes
 * exactly those rows only once the result counts as a success, so the table drains oldest first
 * over successive passes.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;
using Fenlevan.Edge.GraphQL;
using Fenlevan.Edge.Server.Database;
using Fenlevan.Edge.Server.Options;

namespace Fenlevan.Edge.Server.Synchronization.Transports;

public partial class VehicleEventTransmitter
{
    /// <summary>
    /// Sends the oldest events, at most one batch, and deletes them locally once the hub accepted
    /// them; a rejected batch stays for the next pass.
    /// </summary>
    private async Task FetchUpdateAndTransmitEventsAsync(ApplicationDbContext context, CancellationToken cancellationToken)
    {
        using var scope = _serviceScopeFactory.CreateScope();
        // Checked before any query, so a disabled send leaves the table as it is.
        if (scope.ServiceProvider.GetRequiredService<IOptions<FeatureFlags>>().Value.Send.DisableEvents) return;

        var events = await context.VehicleEvents.OrderBy(e => e.Timestamp).Take(EVENT_BATCH_SIZE).ToListAsync(cancellationToken);
        if (events.Count == 0) return;

        var result = await _client.SaveVehicleEvents.ExecuteAsync(new SaveVehicleEventsInput
        {
            IsHistoric = false,
            VehicleEvents = events.Select(e => e.ToGraphQLInput()).ToList()
        }, cancellationToken);

        if (!IsSuccessResult(result, out var errors))
        {
            _logger.LogError("Events failed to send: {errors}", errors);
            return;
        }

        // If saving fails after an accepted send, the same rows stay and go out again on the next
        // pass.
        context.VehicleEvents.RemoveRange(events);
        await context.SaveChangesAsync(cancellationToken);
        _logger.LogDebug("Sent {count} events", events.Count);
    }
}
