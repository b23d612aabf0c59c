/*
 * Stores one localization session: the camera session it belongs to, its position and rotation
 * differences, and its start and optional end times.
 */
using Fenlevan.Edge.Server.Database.ValueObjects;

namespace Fenlevan.Edge.Server.Database.Models;

public class LocalizationSession
{
    public Guid Id { get; set; }

    public Guid CameraSessionId { get; set; }
    public Vector3 PositionDifference { get; set; }
    public Quaternion RotationDifference { get; set; }

    public DateTime StartTime { get; set; }
    public DateTime? EndTime { get; set; }
}
