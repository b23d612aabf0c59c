/*
 * Describes a site's voxel map with its resolutions and delete threshold, and owns its features.
 * CreateLookup builds a VoxelLookup from this map.
 */
using HotChocolate;
using Fenlevan.Edge.Server.Modules.Tracking;

namespace Fenlevan.Edge.Server.Database.Models;

public class VoxelMap
{
    public int Id { get; set; }
    public Guid SiteId { get; set; }
    public Site Site { get; set; }
    public decimal DimensionResolution { get; set; }
    public decimal HeadingResolution { get; set; }
    public TimeSpan DeleteThreshold { get; set; }

    /// <summary>
    /// Kept out of GraphQL; builds a new lookup on each call.
    /// </summary>
    [GraphQLIgnore]
    public VoxelLookup CreateLookup()
    {
        return new VoxelLookup(this);
    }

    [GraphQLIgnore]
    public ICollection<VoxelMapFeature> Features { get; set; } = [];
}
