/*
 * Lists vehicle event kinds with fixed numbers, and each end event carries CorrelateWith naming
 * the start event it pairs with, such as idle end with idle start.
 */
#pragma warning disable CS0618

namespace Fenlevan.Edge.Server.Database.Models;


public enum VehicleEventType
{
    ApplicationStarted = 1,

    [CorrelateWith(ApplicationStarted)]
    ApplicationStopped = 2,

    UserLoggedIntoVehicle = 3,

    [CorrelateWith(UserLoggedIntoVehicle)]
    UserLoggedOffVehicle = 4,

    VehiclePickedUpLoad = 5,

    [CorrelateWith(VehiclePickedUpLoad)]
    VehicleDroppedOffLoad = 6,

    VehicleIdleStart = 7,

    [CorrelateWith(VehicleIdleStart)]
    VehicleIdleEnd = 8,
}
