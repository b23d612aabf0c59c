/*
 * Exposes a read-only snapshot of vehicle state covering load, motion, login, power, poses,
 * odometry, speed, localization, cameras, registration and map bounds. Changes go through Set,
 * which hands an IStateChanger to the supplied action, and the implementation decides what the
 * force flag does.
 */
namespace Fenlevan.Edge.Server.StateManagement.Models;

using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Fenlevan.Edge.Server.Database.ValueObjects;
using Fenlevan.Edge.Server.GraphQL.Client.Inputs;

public interface IAppState
{
    bool HasLoad { get; }

    bool IsMoving { get; }

    bool IsUserLoggedIn { get; }

    bool IsPoweredOn { get; }

    Vector3 LastTranslation { get; }

    Quaternion LastRotation { get; }

    Vector3 VehicleTranslation { get; }

    Quaternion VehicleRotation { get; }

    Guid CameraSessionId { get; }

    string Username { get; }

    Fenlevan.Edge.GraphQL.VehicleMotionState VehicleMotionState { get; }

    long OdometryDistance { get; }

    long SpeedKph { get; }

    long SpeedMps { get; }

    bool IsLocalized { get; }

    List<ICameraConfiguration> CameraConfigurations { get; }

    IRegistrationState Registration { get; }

    DateTime? LastUpdated { get; }

    Boundary MapBounds { get; }

    Task Set(Action<IStateChanger> changer, bool force = false);
}
