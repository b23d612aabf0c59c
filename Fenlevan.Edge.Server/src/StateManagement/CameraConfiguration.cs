/*
 * Holds one camera's setup, keyed by SerialNumber, as a mutable object. StateRepository keeps
 * these objects in its state list and edits them in place through a changer, while Clone produces
 * a separate copy with every property carried over.
 */
using Fenlevan.Edge.Server.Database.ValueObjects;
using Fenlevan.Edge.Server.GraphQL.Client.Inputs;
using Fenlevan.Edge.Server.StateManagement.Models;

// ReSharper disable once CheckNamespace
namespace Fenlevan.Edge.Server.StateManagement;

public class CameraConfiguration: ICameraConfiguration
{

    public int SerialNumber { get; set; }

    public CameraConfiguration(int serialNumber)
    {
        SerialNumber = serialNumber;
    }

    public CameraConfiguration()
    {
        
    }

    /// <summary>
    /// Copies property values onto a new instance. ForkRoi is an array, so the copy and the
    /// original share the same array object.
    /// </summary>
    public CameraConfiguration Clone() => new()
    {
        PositioningEnabled = PositioningEnabled,
        Offset = Offset,
        Rotation = Rotation,
        Skew = Skew,
        ForkHeight = ForkHeight,
        ForkRoi = ForkRoi,
        Orientation = Orientation,
        SerialNumber = SerialNumber,
        MinForkDistance = MinForkDistance,
        MaxForkDistance = MaxForkDistance,
    };
    public bool PositioningEnabled { get; set; } = true;
    public Vector3 Offset { get; set; } = Vector3.Zero;
    public Quaternion Rotation { get; set; } = Quaternion.Zero;
    public CameraSetupInput.CameraOrientation Orientation { get; set; }
    public Quaternion Skew { get; set; } = Quaternion.Zero;
    public Vector2[] ForkRoi { get; set; } = [];
    public float? ForkHeight { get; set; }
    public float? MaxForkDistance { get; set; }
    public float? MinForkDistance { get; set; }
}
