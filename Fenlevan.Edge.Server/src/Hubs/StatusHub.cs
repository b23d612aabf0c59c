using HotChocolate;
using HotChocolate.Types;
using Fenlevan.Edge.Server.StateManagement.Models;

namespace Fenlevan.Edge.Server.Hubs;

/// <summary>
/// Adds the vehicle status that AppStateManager publishes to the subscription root type.
/// </summary>
[ExtendObjectType(OperationTypeNames.Subscription)]
public class StatusHub
{
    /// <summary>
    /// Each status update, at most one every 250 ms while the positioning camera delivers frames.
    /// </summary>
    [Subscribe]
    [Topic(nameof(VehicleStatus))]
    public VehicleStatus VehicleStatus([EventMessage] VehicleStatus status) => status;
}
