/*
 * Keeps a flat, heading-only pose from a stream of visual odometry deltas. Each delta translation
 * is turned into the global frame by the current heading and added to the position. The height is
 * then pinned to a fixed offset, and the rotation is cut down to yaw alone. SetAbsolutePosition
 * overwrites the pose and flattens it the same way.
 */
using System.Collections.Concurrent;
using System.Numerics;
using Fenlevan.Edge.Algorithm.Helpers;
using Fenlevan.Edge.Algorithm.Models;
using Fenlevan.Edge.Server.Extensions;
using Fenlevan.Edge.Server.StateManagement.Models;
using ILogger = Microsoft.Extensions.Logging.ILogger;

namespace Fenlevan.Edge.Server.Hardware;

public class CameraVOTracking
{
    public Vector3 Translation { get; private set; }
    public Quaternion Rotation { get; private set; }
    private float _offsetY;

    public CameraVOTracking(ICameraConfiguration cameraConfiguration)
    {
        // Height is the negated configured Y offset, so Offset.Y 1.2 gives -1.2. A null
        // configuration gives 0.
        _offsetY = cameraConfiguration != null ? cameraConfiguration.Offset.Y * -1 : 0;
        Translation = new Vector3(0, _offsetY, 0);
        Rotation = Quaternion.Identity;
    }

    public void UpdateDeltaVO(Vector3 deltaPosition, Quaternion deltaRotation)
    {
        // The delta is turned by the heading held before this step, so it is read in the frame the
        // camera had when the motion began.
        Vector3 rotatedTranslation = Vector3.Transform(deltaPosition, Rotation);
        Translation += rotatedTranslation;
        Quaternion newGlobalRotation = Quaternion.Multiply(Rotation, deltaRotation);

        // Vertical drift is dropped: every update resets Y to the fixed offset.
        Translation = new Vector3(Translation.X, _offsetY, Translation.Z);

        float fullYaw = newGlobalRotation.GetYawRadians();
        // Pitch and roll are discarded, so the stored rotation is always a pure yaw.
        Rotation = Quaternion.CreateFromYawPitchRoll(fullYaw, 0f, 0f);
    }
    
    public void UpdateDeltaVO(sl.Pose rawPose)
    {
        UpdateDeltaVO(rawPose.translation, rawPose.rotation);
    }

    public void SetAbsolutePosition(Vector3 newGlobalPosition, Quaternion rotation)
    {
        float fullYaw = rotation.GetYawRadians();
        Rotation = Quaternion.CreateFromYawPitchRoll(fullYaw, 0f, 0f);
        Translation = new Vector3(newGlobalPosition.X, _offsetY, newGlobalPosition.Z);
    }
}
