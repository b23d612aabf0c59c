namespace Fenlevan.Edge.Server.Options;

/// <summary>
/// Defines feature flag options for controlling which detection features are enabled.
/// </summary>
public class FeatureFlags
{
    /// <summary>
    /// Gets or sets the section name for feature flags.
    /// </summary>
    /// <value>
    /// The section name for feature flags.
    /// </value>
    public const string SECTION_NAME = "FeatureFlags";

    /// <summary>
    /// Gets or sets the load detection model to use.
    /// </summary>
    /// <value>
    /// The recommended load detection model. Defaults to "load_detect.onnx".
    /// </value>
    public string LoadDetectionModel { get; set; } = "load_detect.onnx";

    /// <summary>
    /// Gets or sets the load detection window size.
    /// </summary>
    /// <value>
    /// The recommended size of the load detection window. Defaults to 60.
    /// </value>
    public int LoadWindow { get; set; } = 60;

    /// <summary>
    /// Gets or sets the load occupancy threshold.
    /// </summary>
    /// <value>
    /// The recommended load occupancy threshold. Defaults to 30.
    /// </value>
    public float LoadOccupancyThreshold { get; set; } = 30f;

    /// <summary>
    /// Gets or sets the load ratio.
    /// </summary>
    /// <value>
    /// The recommended load ratio. Defaults to 0.8.
    /// </value>
    public float LoadRatio { get; set; } = 0.8f;

    /// <summary>
    /// Gets or sets the pose correction factor.
    /// </summary>
    /// <value>
    /// The recommended pose correction factor. Defaults to 0.89.
    /// </value>
    public float PoseCorrection { get; set; } = 0.89f;

    /// <summary>
    /// Gets or sets the OmniMap file name or path.
    /// </summary>
    /// <value>
    /// The recommended OmniMap file name or full path to the file. Defaults to "map.omni".
    /// </value>
    public string OmniFile { get; set; } = "map.omni";

    /// <summary>
    /// Gets or sets the beep configuration options.
    /// </summary>
    /// <value>
    /// The configuration for the beep alert system.
    /// </value>
    public BeepOptions BeepConfig { get; set; } = new();

    /// <summary>
    /// Gets or sets the send options.
    /// </summary>
    /// <value>
    /// Defines options for sending data.
    /// </value>
    public SendOptions Send { get; set; } = new();

    /// <summary>
    /// Gets or sets the retrieve options.
    /// </summary>
    /// <value>
    /// Defines options for retrieving data.
    /// </value>
    public RetrieveOptions Retrieve { get; set; } = new();

    /// <summary>
    /// Gets or sets the default settings for camera options.
    /// </summary>
    /// <value>
    /// Defines the default settings for camera options.
    /// </value>
    public CameraOptions DefaultCamera { get; set; } = new();

    /// <summary>
    /// Gets or sets the positioning camera options.
    /// </summary>
    /// <value>
    /// Defines options for a positioning camera.
    /// </value>
    public CameraOptions PositioningCamera { get; set; } = new();

    /// <summary>
    /// Gets or sets the load detection camera options.
    /// </summary>
    /// <value>
    /// Defines options for a load detection camera.
    /// </value>
    public CameraOptions LoadDetectionCamera { get; set; } = new();
}
