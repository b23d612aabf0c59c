/*
 * Carries one camera's setup: its serial number, whether it does positioning, its mounting offset,
 * its facing and an optional fork region.
 */
using Fenlevan.Edge.Server.Database.ValueObjects;

namespace Fenlevan.Edge.Server.GraphQL.Client.Inputs;

public class CameraSetupInput
{
    public required int SerialNumber { get; set; }
    public bool PositioningEnabled { get; set; } = false;
    public required CameraOrientation Orientation { get; set; }

    public required Vector3 Offset { get; set; }

    public Vector2[]? ForkRoi { get; set; }

    /// <summary>
    /// Each value is the yaw in degrees that the setup mutation turns into a rotation about the
    /// vertical axis.
    /// </summary>
    public enum CameraOrientation
    {
        ForwardFacing = 0,   // Rotation = 0°

        RightFacing = 90,  // Rotation = 90°

        RearFacing = 180, // Rotation = 180°

        LeftFacing = 270   // Rotation = 270°
    }
}
