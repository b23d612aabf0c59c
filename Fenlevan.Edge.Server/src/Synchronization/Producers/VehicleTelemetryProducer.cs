/*
 * Writes throttled vehicle telemetry rows. A frame with a position is saved only when no row has
 * been written yet, more than five seconds of frame time have passed, the vehicle moved more than
 * 0.3 units, or it turned more than 20 degrees since the last written row. The producer holds one
 * service scope and database context for its lifetime and releases them on Dispose. Each row is
 * saved on its own and then detached.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Fenlevan.Edge.Server.Database;
using Fenlevan.Edge.Server.Database.Models;
using Fenlevan.Edge.Server.Hardware.Models;
using Fenlevan.Edge.Server.Spatial;
using System.Numerics;

namespace Fenlevan.Edge.Server.Synchronization.Producers
{
    public class VehicleTelemetryProducer : IDisposable
    {
        private const float TRANSLATION_THRESHOLD = 0.3f;
        private const float ROTATION_THRESHOLD_DEG = 20f;

        /// <summary>
        /// Distances are compared squared to skip the square root: 0.3² = 0.09, so a move of (0.2,
        /// 0.2, 0), with squared length 0.08, does not trigger a row.
        /// </summary>
        private static readonly float TRANSLATION_THRESHOLD_SQ = TRANSLATION_THRESHOLD * TRANSLATION_THRESHOLD;
        /// <summary>
        /// For unit quaternions |dot| is the cosine of half the angle between them, so 20 degrees
        /// gives cos(10°) ≈ 0.985; the absolute value treats q and -q as the same rotation.
        /// </summary>
        private static readonly float DOT_MIN = MathF.Cos(ROTATION_THRESHOLD_DEG * 0.5f * (MathF.PI / 180f));

        private static readonly TimeSpan TELEMETRY_INTERVAL = TimeSpan.FromSeconds(5);

        private readonly IServiceScope _serviceScope;
        private readonly ApplicationDbContext _database;

        private DateTime LastTelemetryTimestamp { get; set; }
        private Position? LastTelemetryPosition { get; set; }

        public VehicleTelemetryProducer(IServiceScopeFactory serviceScopeFactory)
        {
            _serviceScope = serviceScopeFactory.CreateScope();
            _database = _serviceScope.ServiceProvider.GetRequiredService<ApplicationDbContext>();
        }

        public async Task CreateTelemetryAsync(IFrameData data, Position? position, bool hasLoad, string? username)
        {
            if (position == null)
                return;

            if (ShouldCreateTelemetry(position, data.Timestamp))
            {
                // The last position and time are updated before the save, so the throttle resets
                // even when the save fails.
                UpdateLastTelemetryPosition(position, data.Timestamp);
                var telemetry = new VehicleTelemetry(
                    position.Translation,
                    position.Rotation,
                    data.SensorData,
                    hasLoad,
                    username,
                    null,
                    data.IsLocalized,
                    data.SessionId,
                    data.OdometerDistance,
                    (int)data.MotionState);

                _database.VehicleTelemetry.Add(telemetry);
                try
                {
                    await _database.SaveChangesAsync();
                }
                finally
                {
                    // Detaching in finally keeps the long-lived context from accumulating rows and
                    // stops a row whose save failed from being sent again by the next save.
                    _database.Entry(telemetry).State = EntityState.Detached;
                }
            }
        }

        private bool ShouldCreateTelemetry(Position position, DateTime timestamp)
        {
            if (LastTelemetryPosition == null) return true;

            // Frame timestamps, not wall-clock time, drive the five-second interval.
            if (LastTelemetryTimestamp + TELEMETRY_INTERVAL < timestamp)
                return true;

            if ((position.Translation - LastTelemetryPosition.Translation).LengthSquared() > TRANSLATION_THRESHOLD_SQ)
                return true;

            if (Math.Abs(Quaternion.Dot(position.Rotation, LastTelemetryPosition.Rotation)) < DOT_MIN)
                return true;

            return false;
        }

        private void UpdateLastTelemetryPosition(Position position, DateTime timestamp)
        {
            LastTelemetryPosition = position;
            LastTelemetryTimestamp = timestamp;
        }

        public void Dispose()
        {
            _serviceScope?.Dispose();
        }
    }
}
