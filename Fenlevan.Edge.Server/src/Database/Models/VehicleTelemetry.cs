/*
 * Records one vehicle pose sample with driver, asset, load and localization details, plus optional
 * onboard sensor readings. The full constructor gives each record a new id and the current UTC
 * time, and copies the translation and rotation. It fills a sensor field only when sensor data is
 * supplied and that sensor reports a reading. Any nullable sensor field without a reading stays
 * null.
 */
using Fenlevan.Edge.Server.Database.ValueObjects;

namespace Fenlevan.Edge.Server.Database.Models;

public class VehicleTelemetry : ISessionPosition
{
    public Guid Id { get; set; }
    public Guid CameraSessionId { get; set; }
    public string? DriverUsername { get; set; }
    public string? AssetId { get; set; }
    public bool HasLoad { get; set; }
    public bool Localized { get; set; }
    public DateTime Timestamp { get; set; }

    public Vector3 Translation { get; set; }
    public Quaternion Rotation { get; set; }

    public float? AmbientAirPressure { get; set; }

    public Vector3? MagneticField { get; set; }

    public float? MagneticHeading { get; set; }

    public float? MagneticHeadingAccuracy { get; set; }

    public int HeadingState { get; set; }

    public float? Temperature { get; set; }
    public Vector3? AngularVelocity { get; set; }
    public Vector3? LinearAcceleration { get; set; }

    public int MotionState { get; set; }

    public long? Odometer { get; set; }

    /// <summary>
    /// Every property keeps its default here: Id is Guid.Empty, Timestamp is DateTime.MinValue and
    /// HeadingState is 0.
    /// </summary>
    public VehicleTelemetry()
    {
    }

    public VehicleTelemetry(Vector3 translation, Quaternion rotation,
        sl.SensorsData? slSensorData, bool hasLoad, string driverUsername, string assetId, bool localized,
        Guid cameraSessionId, long odometer, int motionState)
    {
        Id = Guid.NewGuid();
        Timestamp = DateTime.UtcNow;
        DriverUsername = driverUsername;
        Translation = translation.Copy();
        Rotation = rotation.Copy();
        HasLoad = hasLoad;
        AssetId = assetId;
        Localized = localized;

        // Without sensor data, every sensor field stays null and HeadingState stays 0.
        if (slSensorData.HasValue)
        {
            if (slSensorData.Value.barometer.available)
            {
                AmbientAirPressure = slSensorData.Value.barometer.pressure;
            }

            if (slSensorData.Value.magnetometer.available)
            {
                MagneticField = slSensorData.Value.magnetometer.magneticField;
                MagneticHeading = slSensorData.Value.magnetometer.magneticHeading;
                MagneticHeadingAccuracy = slSensorData.Value.magnetometer.magnetic_heading_accuracy;
                HeadingState = (int)slSensorData.Value.magnetometer.magnetic_heading_state;
            }
            else
            {
                // When no magnetometer reading is available, the heading state is still set
                // explicitly, while the field, heading and accuracy stay null.
                HeadingState = (int)sl.HEADING_STATE.MAG_NOT_AVAILABLE;
            }

            // A reading of exactly -100 counts as no temperature and leaves Temperature null; any
            // other value, such as 35.5, is stored.
            if (slSensorData.Value.temperatureSensor.imu_temp != -100)
            {
                Temperature = slSensorData.Value.temperatureSensor.imu_temp;
            }

            if (slSensorData.Value.imu.available)
            {
                AngularVelocity = slSensorData.Value.imu.angularVelocity;
                LinearAcceleration = slSensorData.Value.imu.linearAcceleration;
            }
        }

        // These three are set whether or not sensor data was supplied.
        MotionState = motionState;
        CameraSessionId = cameraSessionId;
        Odometer = odometer;
    }
}
