/*
 * Sends one batch of stored telemetry, each record built by CreateVehicleTelemetryInput, through
 * the GraphQL client and removes those rows only when the result counts as a success, so the table
 * drains oldest first over successive passes.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;
using Fenlevan.Edge.GraphQL;
using Fenlevan.Edge.Server.Database;
using Fenlevan.Edge.Server.Options;

namespace Fenlevan.Edge.Server.Synchronization.Transports;

public partial class VehicleTelemetryTransmitter
{
    /// <summary>
    /// Sends the oldest telemetry, at most one batch, and deletes it locally once the hub accepted
    /// it; a rejected batch stays for the next pass.
    /// </summary>
    private async Task FetchUpdateAndTransmitTelemetryAsync(ApplicationDbContext context, CancellationToken cancellationToken)
    {
        using var scope = _serviceScopeFactory.CreateScope();
        if (scope.ServiceProvider.GetRequiredService<IOptions<FeatureFlags>>().Value.Send.DisableTelemetry) return;

        // Ordering by Timestamp sends the oldest records first, and rows written during the send
        // are not in this list, so they stay.
        var telemetry = await context.VehicleTelemetry.OrderBy(t => t.Timestamp).Take(TELEMETRY_BATCH_SIZE).ToListAsync(cancellationToken);
        if (telemetry.Count == 0) return;

        var result = await _client.SaveVehicleTelemetry.ExecuteAsync(new SaveVehicleTelemetryInput
        {
            IsHistoric = false,
            VehicleTelemetry = telemetry.Select(CreateVehicleTelemetryInput).ToList()
        }, cancellationToken);

        if (!IsSuccessResult(result, out var errors))
        {
            _logger.LogError("Telemetry failed to send: {errors}", errors);
            return;
        }

        // If saving fails after an accepted send, the same rows remain and are sent again on the
        // next pass.
        context.VehicleTelemetry.RemoveRange(telemetry);
        await context.SaveChangesAsync(cancellationToken);
        _logger.LogDebug("Sent {count} telemetry records", telemetry.Count);
    }
}
