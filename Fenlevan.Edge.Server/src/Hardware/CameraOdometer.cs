using System.Numerics;
using Fenlevan.Edge.GraphQL;
using Fenlevan.Edge.Algorithm.Helpers;

namespace Fenlevan.Edge.Server.Hardware;

/// <summary>
/// Counts travel from the per-frame camera motion. Units: distances in millimetres, speed in whole km/h,
/// periodic rotation in whole degrees of yaw. Speed and motion state come from the last second of motion;
/// distance is only counted while moving, so tracking jitter at a standstill adds nothing.
/// </summary>
public class CameraOdometer(long initialCumulativeDistance)
{
    private const ulong WINDOW_NS = 1_000_000_000;
    private const double MOVING_SPEED_MPS = 0.1;
    private const double MOVING_TURN_DEGREES_PER_SECOND = 5;

    private readonly Queue<(ulong Timestamp, double Seconds, double Metres, double Degrees)> _window = new();
    private ulong _lastTimestamp;
    private double _cumulativeMm = initialCumulativeDistance;
    private double _periodicMm;
    private double _periodicDegrees;

    public OdometryData Data { get; private set; } = new(initialCumulativeDistance, 0, VehicleMotionState.Unknown, 0, 0);

    /// <summary>
    /// Takes the motion since the previous frame, in metres, and the frame time in nanoseconds.
    /// </summary>
    public void ProcessFrame(Vector3 translation, Quaternion rotation, ulong timestampNs)
    {
        // The first frame, or a clock that went back (a replayed file restarting), only sets the time base.
        if (_lastTimestamp == 0 || timestampNs <= _lastTimestamp)
        {
            _lastTimestamp = timestampNs;
            _window.Clear();
            return;
        }

        var metres = (double)translation.Length();
        var degrees = Math.Abs(MatrixUtils.GetYawDegrees(rotation));
        _window.Enqueue((timestampNs, (timestampNs - _lastTimestamp) / 1e9, metres, degrees));
        _lastTimestamp = timestampNs;
        while (_window.Peek().Timestamp + WINDOW_NS < timestampNs) _window.Dequeue();

        var seconds = _window.Sum(w => w.Seconds);
        var speed = _window.Sum(w => w.Metres) / seconds;
        var turnRate = _window.Sum(w => w.Degrees) / seconds;
        var moving = speed >= MOVING_SPEED_MPS || turnRate >= MOVING_TURN_DEGREES_PER_SECOND;
        if (moving)
        {
            _cumulativeMm += metres * 1000;
            _periodicMm += metres * 1000;
            _periodicDegrees += degrees;
        }

        Data = new OdometryData((long)_cumulativeMm, (long)Math.Round(speed * 3.6),
            moving ? VehicleMotionState.Moving : VehicleMotionState.Static, (long)_periodicMm, (long)_periodicDegrees);
    }

    public void ResetPeriodicOdometers()
    {
        _periodicMm = 0;
        _periodicDegrees = 0;
        Data = Data with { PeriodicDistance = 0, PeriodicRotation = 0 };
    }

    public readonly record struct OdometryData(long CumulativeDistance, long SpeedKph, VehicleMotionState MotionState,
        long PeriodicDistance, long PeriodicRotation);
}
