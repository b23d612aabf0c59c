namespace Fenlevan.Edge.Server.Options;

/// <summary>
/// Defines options for retrieving data.
/// </summary>
public class RetrieveOptions
{
    /// <summary>
    /// Gets or sets whether to disable retrieving the voxel map.
    /// </summary>
    /// <value>
    /// If set to true is used to disable retrieving the voxel map.
    /// </value>
    public bool DisableVoxelMap { get; set; }
}
