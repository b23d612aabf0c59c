/*
 * Describes a timestamped camera-session pose with translation, rotation and a localized flag,
 * while obsolete-use warnings CS0618 are silenced.
 */
#pragma warning disable CS0618

namespace Fenlevan.Edge.Server.Database.Models;

using System;
using Fenlevan.Edge.Server.Database.ValueObjects;

public interface ISessionPosition
{
    public DateTime Timestamp { get; set; }

    public Vector3 Translation { get; set; }

    public Quaternion Rotation { get; set; }

    bool Localized { get; set; }

    Guid CameraSessionId { get; set; }
}
