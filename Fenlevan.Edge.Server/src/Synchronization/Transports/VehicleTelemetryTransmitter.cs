/*
 * Sends stored vehicle telemetry to a GraphQL server from a background loop. ExecuteAsync first
 * polls the credential store until client credentials exist. It then opens one DI scope and
 * database context and, every five seconds until stopped, calls
 * FetchUpdateAndTransmitTelemetryAsync with that context, logging any error and carrying on.
 * IsSuccessResult turns a save-telemetry result into pass or fail with messages, and
 * CreateVehicleTelemetryInput maps a database record to the GraphQL input, converting its pose
 * between coordinate systems. StartAsync and StopAsync only add log lines around the base
 * BackgroundService behaviour.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Fenlevan.Edge.Server.Authentication;
using Fenlevan.Edge.Server.Database;
using Fenlevan.Edge.Server.Database.Models;
using Fenlevan.Edge.Server.Extensions;
using Fenlevan.Edge.Server.Spatial;
using Fenlevan.Edge.Server.StateManagement.Models;
using Fenlevan.Edge.GraphQL;
using StrawberryShake;

namespace Fenlevan.Edge.Server.Synchronization.Transports;

/// <summary>
/// Service responsible for transmitting vehicle telemetry data to the server.
/// </summary>
public partial class VehicleTelemetryTransmitter : BackgroundService
{
    private static readonly TimeSpan TELEMETRY_TRANSMIT_INTERVAL = TimeSpan.FromSeconds(5);
    private const int TELEMETRY_BATCH_SIZE = 100; // Number of telemetry records to fetch and transmit in a single batch

    private readonly ILogger<VehicleTelemetryTransmitter> _logger;
    private readonly IAppState _appState;
    private readonly IGraphQLClient _client;
    private readonly IClientCredentialStore _clientCredentialStore;
    private readonly IServiceScopeFactory _serviceScopeFactory;

    /// <summary>
    /// Initializes a new instance of the <see cref="VehicleTelemetryTransmitter"/> class.
    /// </summary>
    /// <param name="logger">Logger instance</param>
    /// <param name="client">GraphQL client instance</param>
    /// <param name="appState">Static application state</param>
    /// <param name="credentialStore">Client credential store</param>
    /// <param name="serviceScopeFactory">Service scope factory</param>
    public VehicleTelemetryTransmitter(
        ILogger<VehicleTelemetryTransmitter> logger,
        IGraphQLClient client,
        IAppState appState,
        IClientCredentialStore credentialStore,
        IServiceScopeFactory serviceScopeFactory)
    {
        _logger = logger;
        _appState = appState;
        _client = client;
        _serviceScopeFactory = serviceScopeFactory;
        _clientCredentialStore = credentialStore;
    }

    /// <summary>
    /// Executes the background service to transmit telemetry data.
    /// </summary>
    /// <param name="stoppingToken">Cancellation token</param>
    /// <returns>Task representing the asynchronous operation</returns>
    protected override async Task ExecuteAsync(CancellationToken stoppingToken)
    {
        bool isRegistered = false;

        // Polls every TELEMETRY_TRANSMIT_INTERVAL until credentials exist. The delay suppresses
        // cancellation, so a stop request ends the wait without throwing and the loop condition
        // exits. Execution then reaches the main loop, which does not run because the token is
        // already cancelled.
        do
        {
            var credentials = await _clientCredentialStore.GetClientCredentialsAsync();
            isRegistered = credentials is not null;

            if (isRegistered) break;

            _logger.LogWarning("Cannot transmit telemetry, client not registered sleeping for: {sleep} seconds", TELEMETRY_TRANSMIT_INTERVAL.TotalSeconds);
            await Task.Delay(TELEMETRY_TRANSMIT_INTERVAL, stoppingToken).ConfigureAwait(ConfigureAwaitOptions.SuppressThrowing);
        }
        while (!isRegistered && !stoppingToken.IsCancellationRequested);
        
        // One scope and one ApplicationDbContext serve every cycle for the life of the service,
        // and both are disposed when ExecuteAsync returns.
        using var scope = _serviceScopeFactory.CreateScope();
        var context = scope.ServiceProvider.GetRequiredService<ApplicationDbContext>();

        while (!stoppingToken.IsCancellationRequested)
        {
            try
            {
                await FetchUpdateAndTransmitTelemetryAsync(context, stoppingToken);
            }
            catch (OperationCanceledException)
            {
                // Cancellation during a cycle is logged as a warning rather than an error, and the
                // while condition then decides whether to continue.
                _logger.LogWarning("Retrieve and sending Telemetry has been canceled");
            }
            catch (Exception e)
            {
                _logger.LogError(e, "Unexpected exception occurred Retrieving and sending Telemetry");
            }
            finally
            {
                // The delay sits in finally so that every cycle, failed or not, waits five seconds
                // before the next. A stop request ends the delay early without throwing.
                await Task.Delay(TELEMETRY_TRANSMIT_INTERVAL, stoppingToken).ConfigureAwait(ConfigureAwaitOptions.SuppressThrowing);
            }
        }

        _logger.LogWarning("Exiting Vehicle Telemetry Transmitter");
    }

    /// <summary>
    /// Checks if the GraphQL operation result was successful and extracts any error messages.
    /// </summary>
    private static bool IsSuccessResult(IOperationResult<ISaveVehicleTelemetryResult> result, out string[] errors)
    {
        // Set first so the out parameter holds an empty array on every path that does not replace
        // it.
        errors = [];

        if (result.IsSuccessResult())
        {
            // A successful operation can still carry errors in its payload. A payload with two
            // errors yields their two messages and false, while an empty error list yields true.
            if (result.Data is not null && result.Data.SaveVehicleTelemetry.Errors is not null)
            {
                errors = result.Data.SaveVehicleTelemetry.Errors.Select(e => e.Message).ToArray();
                return errors.Length == 0;
            }
            return true;
        }

        // Reached when the operation itself failed, so the top-level GraphQL error messages are
        // returned.
        errors = result.Errors.Select(e => e.Message).ToArray();
        return false;
    }

    /// <summary>
    /// Creates a VehicleTelemetryInput from a VehicleTelemetry database record.
    /// </summary>
    private static VehicleTelemetryInput CreateVehicleTelemetryInput(VehicleTelemetry telemetry)
    {
        // Only translation and rotation are converted from RightHandedYDown to RightHandedZUp. The
        // magnetic field, angular velocity and linear acceleration below are copied without
        // conversion.
        var (translation, rotation) = Position.ConvertToCoordinateSystem(
            telemetry.Translation,
            telemetry.Rotation,
            CoordinateSystem.RightHandedYDown,
            CoordinateSystem.RightHandedZUp
        );

        // The enum casts carry the stored numeric value, so the database and GraphQL enums need
        // matching underlying values. The `is { } x ? x : null` forms pass a stored null through
        // as null, and vector components are cast to double.
        return new VehicleTelemetryInput
        {
            MotionState = (VehicleMotionState)telemetry.MotionState,
            AmbientAirPressure = telemetry.AmbientAirPressure is { } ambientAirPressure ? ambientAirPressure : null,
            Temperature = telemetry.Temperature is { } temperature ? temperature : null,
            Timestamp = telemetry.Timestamp,
            AssetId = telemetry.AssetId,
            DriverUserName = telemetry.DriverUsername,
            HasLoad = telemetry.HasLoad,
            Id = telemetry.Id,
            Localized = telemetry.Localized,
            MagneticHeading = telemetry.MagneticHeading is { } magneticHeading ? magneticHeading : null,
            MagneticHeadingAccuracy = telemetry.MagneticHeadingAccuracy is { } magneticHeadingAccuracy ? magneticHeadingAccuracy : null,
            HeadingState = (VehicleHeadingState)telemetry.HeadingState,
            PositionTranslation = new Vector3Input
            {
                X = (double)translation.X,
                Y = (double)translation.Y,
                Z = (double)translation.Z
            },
            PositionRotation = new QuaternionInput
            {
                X = (double)rotation.X,
                Y = (double)rotation.Y,
                Z = (double)rotation.Z,
                W = (double)rotation.W
            },
            MagneticField = telemetry.MagneticField is not null ? new Vector3Input
            {
                X = (double)telemetry.MagneticField.X,
                Y = (double)telemetry.MagneticField.Y,
                Z = (double)telemetry.MagneticField.Z
            } : null,
            AngularVelocity = telemetry.AngularVelocity is not null ? new Vector3Input
            {
                X = (double)telemetry.AngularVelocity.X,
                Y = (double)telemetry.AngularVelocity.Y,
                Z = (double)telemetry.AngularVelocity.Z
            } : null,
            LinearAcceleration = telemetry.LinearAcceleration is not null ? new Vector3Input
            {
                X = (double)telemetry.LinearAcceleration.X,
                Y = (double)telemetry.LinearAcceleration.Y,
                Z = (double)telemetry.LinearAcceleration.Z
            } : null,
            Odometer = telemetry.Odometer
        };
    }

    /// <summary>
    /// base.StartAsync starts ExecuteAsync and returns once it yields, so the started log can
    /// appear before registration completes.
    /// </summary>
    public override async Task StartAsync(CancellationToken cancellationToken)
    {
        _logger.LogServiceStarting();
        await base.StartAsync(cancellationToken);
        _logger.LogServiceStarted();
    }

    /// <summary>
    /// base.StopAsync cancels the stopping token and waits for ExecuteAsync to end or for
    /// cancellationToken to fire, whichever comes first.
    /// </summary>
    public override async Task StopAsync(CancellationToken cancellationToken)
    {
        _logger.LogServiceStopping();
        await base.StopAsync(cancellationToken);
        _logger.LogServiceStopped();
    }
}
