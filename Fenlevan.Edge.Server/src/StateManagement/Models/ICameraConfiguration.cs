/*
 * Pairs a read-only view of one camera's setup, keyed by serial number, with a changer that sets
 * every field except the serial number. A changer is handed out by IStateChanger.SetCamera, which
 * names the camera by its serial.
 */
namespace Fenlevan.Edge.Server.StateManagement.Models;

using Fenlevan.Edge.Server.Database.ValueObjects;
using Fenlevan.Edge.Server.GraphQL.Client.Inputs;

public interface ICameraConfiguration
{
    int SerialNumber { get; }

    bool PositioningEnabled { get; }

    Vector3 Offset { get; }

    Quaternion Rotation { get; }

    CameraSetupInput.CameraOrientation Orientation { get; }

    Quaternion Skew { get; }

    /// <summary>
    /// The fork height and distance limits are nullable, so an unset value stays distinct from
    /// zero.
    /// </summary>
    float? ForkHeight { get; }

    Vector2[] ForkRoi { get; }

    float? MaxForkDistance { get; }

    float? MinForkDistance { get; }
}

public interface ICameraConfigurationChanger
{
    void SetPositioningEnabled(bool enabled);

    void SetOffset(Vector3 offset);

    void SetRotation(Quaternion rotation);

    void SetOrientation(CameraSetupInput.CameraOrientation orientation);

    void SetSkew(Quaternion skew);

    void SetForkRoi(Vector2[] forkRoi);

    void SetForkHeight(float? forkHeight);

    void SetMaxForkDistance(float? maxForkDistance);

    void SetMinForkDistance(float? minForkDistance);
}
