/*
 * Exposes a GraphQL mutation that powers off the host. In development it only stops the
 * application. Otherwise it opens a system D-Bus connection and asks the login manager whether
 * power-off is allowed, powering off only when that check parses to Yes. Any other answer is
 * logged as a warning, and the mutation reports success on every path.
 */
using JetBrains.Annotations;
using Fenlevan.Edge.Server.DBus.Login;
using Tmds.DBus.Protocol;
using HotChocolate;
using HotChocolate.Types;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace Fenlevan.Edge.Server.GraphQL.App;

[ExtendObjectType(OperationTypeNames.Mutation)]
[UsedImplicitly(ImplicitUseTargetFlags.WithInheritors)]
public class AppMutations
{
    /// <summary>
    /// Mirrors the string answers of the power-off check; NotAvailable also covers empty or
    /// unrecognised answers.
    /// </summary>
    private enum CheckOperationResult
    {
        NotAvailable,
        Yes,
        No,
        Challenge
    }

    public async Task<Result> ShutdownSystemAsync(
        [Service] ILogger<AppMutations> logger,
        [Service] IHostEnvironment hostEnvironment,
        [Service] IHostApplicationLifetime applicationLifetime)
    {
        logger.LogInformation("User initiated system shutdown");

        // In development, stop the application instead of shutting down the system via D-Bus
        if (hostEnvironment.IsDevelopment())
        {
            applicationLifetime.StopApplication();
            return Result.Success();
        }

        // The connection is disposed when the method returns, including after the power-off call
        // has been made.
        using var connection = new Connection(Address.System);

        await connection.ConnectAsync();
        var login1Service = connection.CreateLoginService();
        Manager manager = login1Service.CreateLoginManager();

        CheckOperationResult result = ParseCheckOperationResult(await manager.CanPowerOffAsync());
        if (result == CheckOperationResult.Yes)
        {
            await manager.PowerOffAsync(false);
        }
        else
        {
            logger.LogWarning("Unable to shutdown the system, dbus check returned {result}", result);
        }

        return Result.Success();
    }

    /// <summary>
    /// Trims and lower-cases before matching, so " Yes " becomes "yes" and maps to Yes. Null, blank
    /// or any other text such as "maybe" gives NotAvailable.
    /// </summary>
    private static CheckOperationResult ParseCheckOperationResult(string result)
    {
        if (string.IsNullOrWhiteSpace(result))
        {
            return CheckOperationResult.NotAvailable;
        }

        return result.ToLowerInvariant().Trim() switch
        {
            "yes" => CheckOperationResult.Yes,
            "no" => CheckOperationResult.No,
            "challenge" => CheckOperationResult.Challenge,
            _ => CheckOperationResult.NotAvailable
        };
    }
}
