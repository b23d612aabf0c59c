/*
 * Describes a site: its name, a selection flag, an optional asset bundle and its voxel maps.
 */
namespace Fenlevan.Edge.Server.Database.Models;

public class Site
{
    public Guid Id { get; set; }
    public string Name { get; set; }
    public bool Selected { get; set; }
    public Guid? AssetBundleId { get; set; }
    public AssetBundle? AssetBundle { get; set; }
    /// <summary>
    /// Starts empty rather than null.
    /// </summary>
    public ICollection<VoxelMap> VoxelMaps { get; set; } = [];
}
