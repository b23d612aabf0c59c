/*
 * Handles the vehicle setup mutation. It registers the vehicle and its cameras with the hub
 * through the GraphQL client. Only when the hub returns both a client id and a secret does it
 * store those credentials, write the registration and per-camera settings into the app state, and
 * mark the chosen site as selected. Each camera's rotation comes from its orientation, so the hub
 * and the local state receive the same quaternion. A failed registration returns before anything
 * is stored or changed.
 */
using AppAny.HotChocolate.FluentValidation;
using HotChocolate;
using HotChocolate.Authorization;
using HotChocolate.Types;
using Microsoft.EntityFrameworkCore;
using Fenlevan.Edge.GraphQL;
using Fenlevan.Edge.Server.Authentication;
using Fenlevan.Edge.Server.GraphQL.Client.Inputs;
using Fenlevan.Edge.Server.Database.Models;
using Fenlevan.Edge.Server.StateManagement.Models;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.DependencyInjection;
using Fenlevan.Edge.Server.GraphQLClient;
using Fenlevan.Edge.Server.Hardware;
using Fenlevan.Edge.Server.Hardware.Models;
using Fenlevan.Edge.Server.Database.ValueObjects;
using System.Numerics;
using Fenlevan.Edge.Server.Database;
using Fenlevan.Edge.Server.Modules;
using Fenlevan.Edge.Server.Modules.Tracking;
using Result = Fenlevan.Edge.Server.GraphQL.Result;

namespace Fenlevan.Edge.Server.GraphQL.Client;

/// <summary>
/// Adds the vehicle setup to the mutation root type.
/// </summary>
[ExtendObjectType(OperationTypeNames.Mutation)]
public class ClientMutations
{
    /// <summary>
    /// Registers the vehicle with the hub, stores the client credentials it returns, writes the
    /// registration and camera configurations into the app state and selects the site.
    /// </summary>
    public async Task<Result> SetupVehicleAsync(
        [UseFluentValidation] SetupVehicleInput input,
        [Service] IGraphQLClient client,
        [Service] IClientCredentialStore credentialStore,
        [Service] IAppState appState,
        [Service] CameraPool cameraPool,
        [Service] SiteService siteService,
        [Service] VoxelFeatureManager voxelFeatureManager,
        [Service] ILogger<ClientMutations> logger,
        ApplicationDbContext context,
        CancellationToken cancellationToken)
    {
        // Read once before the request. The input serial is cast to uint to key this map, and a
        // serial missing from it sends an empty model string and a null manufacturer.
        Dictionary<uint, CameraProperties> cameraProperties = cameraPool.GetAllCameraProperties();

        var result = await client.RegisterVehicle.ExecuteAsync(new RegisterVehicleInput
        {
            Name = input.Name,
            Hostname = Environment.MachineName,
            SiteId = input.SiteId,
            VehicleTypeId = input.VehicleTypeId,
            Length = input.Length,
            Width = input.Width,
            Height = input.Height,
            Cameras = input.CameraSetups.Select(c => new VehicleCameraInput
            {
                SerialNumber = c.SerialNumber.ToString(),
                Model = cameraProperties.GetValueOrDefault((uint)c.SerialNumber)?.Model.ToString() ?? string.Empty,
                Manufacturer = cameraProperties.GetValueOrDefault((uint)c.SerialNumber)?.Manufacturer,
                Positioning = c.PositioningEnabled,
                Offset = new Vector3Input { X = c.Offset.X, Y = c.Offset.Y, Z = c.Offset.Z },
                Rotation = ToQuaternionInput(GetRotation(c.Orientation)),
                Skew = ToQuaternionInput(System.Numerics.Quaternion.Identity)
            }).ToList()
        }, cancellationToken);

        // Matches only when the data, the payload value, the client id and the secret are all
        // present; any missing one is treated as a failed registration.
        if (result.Data?.RegisterVehicle.Value is not { ClientId: { } clientId, ClientSecret: { } clientSecret })
        {
            // Merges request-level errors with the mutation payload's own errors so the caller
            // sees both, joined with "; " and returned as 502 because the failure came from the
            // hub.
            string[] errors = [.. result.Errors.Select(e => e.Message), .. result.Data?.RegisterVehicle.Errors?.Select(e => e.Message) ?? []];
            logger.LogError("Vehicle registration failed: {errors}", errors);
            return new Error(string.Join("; ", errors), System.Net.HttpStatusCode.BadGateway);
        }

        // Runs only after a successful registration and before any local state is touched.
        await credentialStore.SetClientCredentialsAsync(new ClientCredentials(clientId, clientSecret));

        await appState.Set(state =>
        {
            state.SetRegistration(r =>
            {
                r.SetName(input.Name);
                r.SetVehicleTypeId(input.VehicleTypeId);
                r.SetLength(input.Length);
                r.SetWidth(input.Width);
                r.SetHeight(input.Height);
            });

            foreach (var camera in input.CameraSetups)
            {
                state.SetCamera(camera.SerialNumber, c =>
                {
                    c.SetPositioningEnabled(camera.PositioningEnabled);
                    c.SetOffset(camera.Offset);
                    c.SetOrientation(camera.Orientation);
                    // Same quaternion as sent to the hub, e.g. LeftFacing (270) gives yaw
                    // 270·π/180 = 3π/2 radians about Y.
                    c.SetRotation(GetRotation(camera.Orientation));
                    // Without a region of interest neither the region nor the fork height is set;
                    // if the pool has no default camera for the serial, the fork height is set to
                    // null.
                    if (camera.ForkRoi is not null)
                    {
                        c.SetForkRoi(camera.ForkRoi);
                        // Measured now, while the camera still runs unconfigured, as a default camera.
                        c.SetForkHeight(cameraPool.GetDefaultCamera((uint)camera.SerialNumber)?.GetForkHeight(camera.ForkRoi));
                    }
                });
            }
        }, force: true);

        // Fetches the sites from the hub when none are cached, so the chosen one can be selected.
        await siteService.ListAsync(cancellationToken: cancellationToken);
        // A single database update that sets Selected to true on the row whose Id matches and
        // false on every other row, so at most one site stays selected.
        await context.Sites.ExecuteUpdateAsync(s => s.SetProperty(x => x.Selected, x => x.Id == input.SiteId), cancellationToken);
        // Called only after the selection has been written.
        voxelFeatureManager.SiteConfigured(input.SiteId);

        return Result.Success();
    }

    /// <summary>
    /// The orientation in degrees as a rotation about the vertical (Y) axis; 90 turns forward to the right.
    /// </summary>
    private static System.Numerics.Quaternion GetRotation(CameraSetupInput.CameraOrientation orientation)
        => System.Numerics.Quaternion.CreateFromYawPitchRoll((int)orientation * MathF.PI / 180f, 0f, 0f);

    /// <summary>
    /// Copies the components one to one; the identity quaternion used for skew becomes (0, 0, 0,
    /// 1).
    /// </summary>
    private static QuaternionInput ToQuaternionInput(System.Numerics.Quaternion q)
        => new() { X = q.X, Y = q.Y, Z = q.Z, W = q.W };
}
