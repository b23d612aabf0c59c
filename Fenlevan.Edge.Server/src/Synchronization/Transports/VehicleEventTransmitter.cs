/*
 * Runs as a hosted background service that first polls the credential store every 30 seconds until
 * credentials exist, then repeatedly calls FetchUpdateAndTransmitEventsAsync until shutdown. Every
 * pass shares one ApplicationDbContext from a single service scope that lives as long as the loop.
 * IsSuccessResult turns a save-events GraphQL result into a pass/fail flag plus error messages,
 * and the start and stop overrides only add log entries around the base lifecycle.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;
using Fenlevan.Edge.GraphQL;
using Fenlevan.Edge.Server.Authentication;
using Fenlevan.Edge.Server.Database;
using Fenlevan.Edge.Server.Database.Models;
using Fenlevan.Edge.Server.Extensions;
using Fenlevan.Edge.Server.Modules.Models;
using Fenlevan.Edge.Server.StateManagement.Models;
using System.Linq;
using StrawberryShake;

namespace Fenlevan.Edge.Server.Synchronization.Transports;

public partial class VehicleEventTransmitter : BackgroundService
{
	private readonly ILogger<VehicleEventTransmitter> _logger;
	private readonly IAppState _appState;
	private readonly IGraphQLClient _client;
    private readonly IClientCredentialStore _clientCredentialStore;
	/// <summary>
	/// One interval serves both the registration poll and the gap between transmit passes.
	/// </summary>
	private static readonly TimeSpan EVENT_TRANSMIT_INTERVAL = TimeSpan.FromSeconds(30);

    private const int EVENT_BATCH_SIZE = 100;

    private readonly IServiceScopeFactory _serviceScopeFactory;

    public VehicleEventTransmitter(
		ILogger<VehicleEventTransmitter> logger, 
		IGraphQLClient client, 
		IAppState appState, 
		IClientCredentialStore credentialStore,
        IServiceScopeFactory serviceScopeFactory)
	{
		_logger = logger;
		_appState = appState;
		_client = client;
        _clientCredentialStore = credentialStore;
        _serviceScopeFactory = serviceScopeFactory;
    }

    /// <summary>
    /// A failed operation returns false with its top-level error messages. A successful one returns
    /// true when Data or its Errors list is null, and otherwise true only if that list is empty.
    /// For example, a success carrying two payload errors returns false with two messages.
    /// </summary>
    private static bool IsSuccessResult(IOperationResult<ISaveVehicleEventsResult> result, out string[] errors)
    {
        // Set up front so the out value is an empty array on success paths that never assign it.
        errors = [];

        if (result.IsSuccessResult())
        {
            if (result.Data is not null && result.Data.SaveVehicleEvents.Errors is not null)
            {
                errors = [.. result.Data.SaveVehicleEvents.Errors.Select(e => e.Message)];

                return errors.Length == 0;
            }

            return true;
        }
        else
        {
            errors = [.. result.Errors.Select(e => e.Message)];

            return false;
        }
    }

    protected override async Task ExecuteAsync(CancellationToken stoppingToken)
    {
        // Before we start transmitting events, we need to wait until we are registered and have received
        // client credentials
        var isRegistered = false;

        // A do-while checks credentials at least once, even if the token is already cancelled.
        do
        {
            var credentials = await _clientCredentialStore.GetClientCredentialsAsync();
            isRegistered = credentials is not null;

            if (!isRegistered)
            {
                _logger.LogWarning("Cannot transmit events, client not registered sleeping for: {sleep} seconds",
                    EVENT_TRANSMIT_INTERVAL.TotalSeconds);

                // With SuppressThrowing, cancellation ends the wait without an exception, and the
                // loop condition then exits.
                await Task.Delay(EVENT_TRANSMIT_INTERVAL, stoppingToken)
                    .ConfigureAwait(ConfigureAwaitOptions.SuppressThrowing);
            }
        }
        while (!isRegistered && !stoppingToken.IsCancellationRequested);

        // Disposed only when ExecuteAsync returns, so the context stays valid across all passes.
        using var scope = _serviceScopeFactory.CreateScope();

        var context = scope.ServiceProvider
            .GetRequiredService<ApplicationDbContext>();

        // If cancellation arrived during the registration wait, this loop never runs and the
        // service logs its exit.
        while (!stoppingToken.IsCancellationRequested)
        {
            try
            {
                // Any exception is caught below and logged, so one failed pass does not stop the
                // service.
                await FetchUpdateAndTransmitEventsAsync(context, stoppingToken);
            }
            catch (OperationCanceledException) 
            {
                _logger.LogWarning("Retrieve and sending events has been canceled");
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Unexpected exception occurred retrieving and sending events");
            }
            finally
            {
                // The only wait of a pass: the finally block runs after success and after a caught
                // exception alike, so passes are one interval apart and a failure never retries at once.
                await Task.Delay(EVENT_TRANSMIT_INTERVAL, stoppingToken)
                    .ConfigureAwait(ConfigureAwaitOptions.SuppressThrowing);
            }
        }

        _logger.LogWarning("Exiting Vehicle Event Transmitter");
    }

	public override async Task StartAsync(CancellationToken cancellationToken)
	{
		_logger.LogServiceStarting();

		await base.StartAsync(cancellationToken);

		_logger.LogServiceStarted();
	}

	public override async Task StopAsync(CancellationToken cancellationToken)
	{
		_logger.LogServiceStopping();

		await base.StopAsync(cancellationToken);

		_logger.LogServiceStopped();
	}
}
