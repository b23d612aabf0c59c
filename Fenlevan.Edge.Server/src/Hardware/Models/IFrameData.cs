/*
 * Describes one captured camera frame: its identifiers, pose, left image, point cloud, depth map,
 * sensor data, odometry, speed, motion state and detected objects. The Has flags carry
 * MemberNotNullWhen, so code that has checked a flag as true can use the matching member without a
 * nullable warning.
 */
namespace Fenlevan.Edge.Server.Hardware.Models;

using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Fenlevan.Edge.GraphQL;
using Fenlevan.Edge.Server.Spatial;

public interface IFrameData
{
    Guid FrameId { get; set; }

    Guid SessionId { get; set; }

    Position Position { get; set; }

    Position? UnlocalizedPosition { get; set; }

    bool IsLocalized { get; set; }

    byte[] LeftImage { get; set; }

    [SuppressMessage("ReSharper", "ReplaceAutoPropertyWithComputedProperty", Justification = "We're using sl's float points")]
    float[] Points { get; set; }

    [SuppressMessage("ReSharper", "ReplaceAutoPropertyWithComputedProperty", Justification = "We're using sl's float points")]
    float[] DepthMap { get; set; }

    sl.Resolution Resolution { get; set; }

    DateTime Timestamp { get; set; }

    int Frame { get; set; }

    [SuppressMessage("ReSharper", "ReplaceAutoPropertyWithComputedProperty", Justification = "We're using sl's float points")]
    sl.SensorsData? SensorData { get; set; }

    /// <summary>
    /// The three odometer values are longs, a running total plus a periodic distance and rotation.
    /// </summary>
    long OdometerDistance { get; set; }

    long PeriodicOdometerDistance { get; set; }

    long PeriodicOdometerRotation { get; set; }

    long SpeedKph { get; set; }

    VehicleMotionState MotionState { get; set; }

    List<DetectedObject> DetectedObjects { get; set; }

    /// <summary>
    /// When true, Position is non-null. UnlocalizedPosition is set only on the frame that first
    /// localizes, as the pose before the correction.
    /// </summary>
    [MemberNotNullWhen(true, nameof(Position))]
    bool HasPosition { get; }

    /// <summary>
    /// Like HasPosition, each remaining flag promises that its member is non-null when true, and a
    /// false value makes no promise either way.
    /// </summary>
    [MemberNotNullWhen(true, nameof(LeftImage))]
    bool HasLeftImage { get; }

    [MemberNotNullWhen(true, nameof(Points))]
    bool HasPoints { get; }

    [MemberNotNullWhen(true, nameof(DepthMap))]
    bool HasDepth { get; }

    [MemberNotNullWhen(true, nameof(SensorData))]
    bool HasSensorData { get; }
}
