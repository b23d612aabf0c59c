/*
 * A snapshot of the vehicle's readiness, localization, pose, motion state, load, speed and
 * odometer, labelled with the topic name in TOPIC. The copy constructor stamps a new timestamp and
 * copies the pose into new objects.
 */
using Fenlevan.Edge.GraphQL;
using Fenlevan.Edge.Server.Database.ValueObjects;
using Fenlevan.Edge.Server.Extensions;

namespace Fenlevan.Edge.Server.StateManagement.Models;

public class VehicleStatus
{
    public const string TOPIC = "VehicleStatus";
    public DateTime Timestamp { get; set; }

    public bool TrackingCameraReady { get; set; }
    public bool IsLocalized { get; set; }
    public Vector3? Translation { get; set; }
    public Quaternion? Rotation { get; set; }
    public VehicleMotionState? MotionState { get; set; }
    public bool HasLoad { get; set; }
    public long Speed { get; set; }
    public long Odometer { get; set; }

    public VehicleStatus()
    {
        
    }

    public VehicleStatus(VehicleStatus source, DateTime? timestamp = null)
    {
        // Taken from the argument or, when that is null, from the system clock as UTC; the
        // source's timestamp is never copied.
        Timestamp = timestamp ?? TimeProvider.System.GetUtcDateTime();
        TrackingCameraReady = source.TrackingCameraReady;
        IsLocalized = source.IsLocalized;

        // Translation and Rotation are used directly as reference types, so creating fresh
        // instances keeps the copy from sharing them with the source. A null value stays null.
        if (source.Translation is not null)
        {
            Translation = new Vector3(source.Translation.X, source.Translation.Y, source.Translation.Z);
        }

        if (source.Rotation is not null)
        {
            Rotation = new Quaternion(source.Rotation.X, source.Rotation.Y, source.Rotation.Z, source.Rotation.W);
        }

        MotionState = source.MotionState;
        HasLoad = source.HasLoad;
        Speed = source.Speed;
        Odometer = source.Odometer;
    }
}
