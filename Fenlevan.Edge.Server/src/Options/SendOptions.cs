namespace Fenlevan.Edge.Server.Options;

/// <summary>
/// Defines options for sending data.
/// </summary>
public class SendOptions
{
    /// <summary>
    /// Gets or sets whether to disable sending the voxel map.
    /// </summary>
    /// <value>
    /// If set to true is used to disable sending the voxel map.
    /// </value>
    public bool DisableVoxelMap { get; set; }

    /// <summary>
    /// Gets or sets whether to disable sending telemetry.
    /// </summary>
    /// <value>
    /// If set to true is used to disable sending telemetry.
    /// </value>
    public bool DisableTelemetry { get; set; }

    /// <summary>
    /// Gets or sets whether to disable sending events.
    /// </summary>
    /// <value>
    /// If set to true is used to disable sending events.
    /// </value>
    public bool DisableEvents { get; set; }
}
