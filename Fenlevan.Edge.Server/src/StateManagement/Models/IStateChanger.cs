/*
 * Lists the setters available inside an IAppState.Set callback. SetVehiclePosition takes
 * translation and rotation together in one call. SetCamera and SetRegistration each pass a nested
 * changer to a callback, one for the camera with the given serial number and one for the
 * registration record.
 */
namespace Fenlevan.Edge.Server.StateManagement.Models;

using System;
using Fenlevan.Edge.GraphQL;
using Fenlevan.Edge.Server.Database.ValueObjects;

public interface IStateChanger
{
    void SetHasLoad(bool hasLoad);

    void SetIsPoweredOn(bool isPoweredOn);

    void SetIsMoving(bool isMoving);

    void SetIsUserLoggedIn(bool isUserLoggedIn);

    void SetLastTranslation(Vector3 translation);

    void SetLastRotation(Quaternion rotation);

    void SetVehiclePosition(Vector3 translation, Quaternion rotation);

    void SetOdometryDistance(long distance);

    void SetSpeedKph(long kph);

    void SetSpeedMps(long mps);

    void SetUsername(string username);

    void SetCameraSessionId(Guid sessionId);

    void SetMotionState(VehicleMotionState state);

    void SetMapBounds(Boundary boundary);

    void SetIsLocalized(bool isLocalized);

    void SetCamera(int serialNumber, Action<ICameraConfigurationChanger> changer);

    void SetRegistration(Action<IRegistrationStateChanger> changer);
}
