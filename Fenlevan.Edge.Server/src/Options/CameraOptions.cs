using Fenlevan.Edge.Server.Modules.LoadDetection;
using sl;

namespace Fenlevan.Edge.Server.Options;

/// <summary>
/// Defines configuration options for the camera.
/// </summary>
public class CameraOptions
{
    /// <summary>
    /// Gets or sets the path of the SVO file.
    /// </summary>
    /// <value>
    /// The path to the SVO file.
    /// </value>
    public string? SVOFile { get; set; }

    /// <summary>
    /// Gets or sets the disable mapping option.
    /// </summary>
    /// <value>
    /// If set to true is used to disable the mapping processor.
    /// </value>
    public bool DisableMapping { get; set; }

    /// <summary>
    /// Gets or sets the minimum distance for depth perception.
    /// </summary>
    /// <value>
    /// The minimum distance for depth perception. Defaults to 0.2.
    /// </value>
    public float DepthMinimumDistance { get; set; } = 0.2f;

    /// <summary>
    /// Gets or sets the maximum distance for depth perception.
    /// </summary>
    /// <value>
    /// The maximum distance for depth perception. Defaults to 12.0.
    /// </value>
    public float DepthMaximumDistance { get; set; } = 12f;

    /// <summary>
    /// Gets or sets the depth confidence.
    /// </summary>
    /// <value>
    /// The depth confidence. Defaults to 95.
    /// </value>
    public int DepthConfidence { get; set; } = 95;

    /// <summary>
    /// Gets or sets the camera resolution.
    /// </summary>
    /// <value>
    /// The resolution of the camera.
    /// </value>
    public RESOLUTION? Resolution { get; set; }

    /// <summary>
    /// Gets or sets the frames per second for the camera
    /// </summary>
    /// <value>
    /// The frames per second. Defaults to 30.
    /// </value>
    public int Fps { get; set; } = 30;

    /// <summary>
    /// Gets or sets the type of detector to use.
    /// </summary>
    /// <value>
    /// The type of detector to use. Defaults to InCab.
    /// </value>
    public LoadDetectorType DetectorType { get; set; } = LoadDetectorType.InCab;

    /// <summary>
    /// Gets or sets whether to disable vehicle detection.
    /// </summary>
    /// <value>
    /// If set to true is used to disable vehicle detection.
    /// </value>
    public bool DisableVehicleDetection { get; set; }

    /// <summary>
    /// Gets or sets whether to disable person detection.
    /// </summary>
    /// <value>
    /// If set to true is used to disable person detection.
    /// </value>
    public bool DisablePersonDetection { get; set; }

    /// <summary>
    /// Gets or sets whether to disable object detection.
    /// </summary>
    /// <value>
    /// If set to true is used to disable object detection.
    /// </value>
    public bool DisableObjectDetection { get; set; }
}
