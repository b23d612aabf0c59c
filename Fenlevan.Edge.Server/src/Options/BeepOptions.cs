namespace Fenlevan.Edge.Server.Options;

/// <summary>
/// Represents configuration options for the beep alert system based on proximity thresholds.
/// </summary>
public class BeepOptions
{
    /// <summary>
    /// Gets or sets whether to disable the alert system.
    /// </summary>
    /// <value>
    /// If set to true is used to disable the alert system.
    /// </value>
    public bool DisableAlert { get; set; }

    /// <summary>
    /// Gets or sets the danger distance threshold in meters.
    /// </summary>
    /// <value>
    /// The distance in meters at which a danger alert should be triggered. Defaults to 1.0.
    /// </value>
    public float Danger { get; set; } = 1f;

    /// <summary>
    /// Gets or sets the close distance threshold in meters.
    /// </summary>
    /// <value>
    /// The distance in meters at which a proximity alert should be triggered. Defaults to 2.0.
    /// </value>
    public float Close { get; set; } = 2f;

    /// <summary>
    /// Gets or sets the far distance threshold in meters.
    /// </summary>
    /// <value>
    /// The distance in meters at which a caution alert should be triggered. Defaults to 3.0.
    /// </value>
    public float Far { get; set; } = 3f;
}
