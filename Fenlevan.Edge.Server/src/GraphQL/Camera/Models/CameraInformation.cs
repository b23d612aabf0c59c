/*
 * Carries one camera's serial number, model name and configuration, as assembled by the Cameras
 * query.
 */
using JetBrains.Annotations;
using Fenlevan.Edge.Server.StateManagement.Models;

namespace Fenlevan.Edge.Server.GraphQL.Camera.Models;

[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
public class CameraInformation
{
    public uint SerialNumber { get; set; }

    public string Model { get; set; }

    public ICameraConfiguration? Settings { get; set; }

    /// <summary>
    /// Leaves Model and Settings null; only derived types can call it.
    /// </summary>
    protected CameraInformation()
    {
    }

    /// <summary>
    /// Settings may be a stored configuration or a default built for an unconfigured camera.
    /// </summary>
    internal CameraInformation(uint serialNumber, string model, ICameraConfiguration? configuration)
    {
        this.SerialNumber = serialNumber;
        this.Model = model;
        this.Settings = configuration;
    }
}
