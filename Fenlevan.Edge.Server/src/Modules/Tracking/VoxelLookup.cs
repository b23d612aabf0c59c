using System.Collections;
using Fenlevan.Edge.Algorithm.Models;
using Fenlevan.Edge.Server.Database.Models;

namespace Fenlevan.Edge.Server.Modules.Tracking;

/// <inheritdoc />
public class VoxelLookup : IEnumerable<VoxelMapFeature>
{
    private readonly Dictionary<VoxelKey, VoxelMapFeature> _lookup;
    private VoxelMap map;

    /// <summary>
    /// Create a new instance of the <see cref="VoxelLookup"/> object.
    /// </summary>
    /// <param name="map">The map reference this lookup table represents.</param>
    public VoxelLookup(VoxelMap map)
    {
        this.map = map;
        _lookup = new Dictionary<VoxelKey, VoxelMapFeature>();
    }

    /// <summary>
    /// Get a collection of the world features that are included in this <see cref="VoxelMap"/>
    /// </summary>
    public IReadOnlyList<IWorldFeature> WorldFeatures => _lookup.Values.ToArray();

    /// <summary>
    /// Get the reference map this voxel lookup is based on.
    /// </summary>
    public VoxelMap Map => map;

    /// <summary>
    /// Get a collection of world features that existed before a specified timestamp.
    /// </summary>
    /// <param name="timestamp">The timestamp at which feature exist.</param>
    /// <returns>A collection of features that existed before this timestamp.</returns>
    public IReadOnlyList<IWorldFeature> GetWorldFeaturesBefore(DateTime timestamp)
    {
        // Strict comparison, so a feature last observed exactly at the timestamp is left out. The
        // result is a copy and later updates do not change it.
        return _lookup.Values.Where(x => x.LastObserved < timestamp).ToArray();
    }

    /// <summary>
    /// Update a feature in the voxel map.
    /// </summary>
    /// <param name="feature">The feature to update in the voxel map.</param>
    public void Update(VoxelMapFeature feature)
    {
        // Features that fall in the same position and heading cell share one key, so each cell
        // keeps at most one feature.
        var key = VoxelKey.Create(feature.X, feature.Y, feature.Z, feature.Yaw, (float)map.DimensionResolution, (float)map.HeadingResolution);

        //Check if the key exist in the lookup
        if (_lookup.TryGetValue(key, out var existing))
        {
            //Only replace the value if it has timed out or if the new score is stronger
            if (existing.LastObserved + map.DeleteThreshold < feature.LastObserved || existing.Score < feature.Score)
            {
                // The incoming instance replaces the stored one, and the old object is no longer
                // held by this lookup.
                _lookup[key] = feature;
            }
            else if (existing.Descriptor.SequenceEqual(feature.Descriptor))
            {
                //Update the seen timestamp - we have seen this feature again
                existing.LastObserved = feature.LastObserved;
            }
        }
        else
        {
            //Add the feature to the map
            _lookup[key] = feature;
        }
    }

    /// <summary>
    /// Must match the key built in the other Update overload, or the two paths would file the same
    /// feature under different cells.
    /// </summary>
    private VoxelKey CreateKey(IWorldFeature feature)
    {
        return VoxelKey.Create(feature.X, feature.Y, feature.Z, feature.Yaw, (float)map.DimensionResolution, (float)map.HeadingResolution);
    }

    /// <summary>
    /// Update a feature in the voxel map.
    /// </summary>
    /// <param name="feature">The feature to update.</param>
    public void Update(IWorldFeature feature)
    {
        //create key
        var key = CreateKey(feature);

        //Create timestamp
        var timestamp = DateTime.UtcNow;

        //Check if the key exist in the lookup
        if (_lookup.TryGetValue(key, out var existing))
        {
            //Only replace the value if it has timed out or if the new score is stronger
            if (existing.LastObserved + map.DeleteThreshold < timestamp || existing.Score < feature.Score)
            {
                // Copies values into the existing tracked instance rather than replacing it, so
                // its identity and map link stay the same.
                existing.SetValues(feature);
                // Set after SetValues so the server clock, not any value copied from the feature,
                // decides the timeout.
                existing.LastObserved = timestamp;
                existing.Synchronized = false;
            }
            else if(existing.Descriptor.SequenceEqual(feature.Descriptor))
            {
                //Update the seen timestamp - we have seen this feature again
                existing.LastObserved = timestamp;
                existing.Synchronized = false;
            }
        }
        else
        {
            //Add the feature to the map
            var newFeature = new VoxelMapFeature
            {
                VoxelMapId = map.Id,
                LastObserved = timestamp,
            };
            // Applied after the initializer, so only values set by SetValues are layered on top of
            // the map id and timestamp.
            newFeature.SetValues(feature);
            _lookup[key] = newFeature;
        }
    }

    /// <inheritdoc />
    public IEnumerator<VoxelMapFeature> GetEnumerator()
    {
        // Enumerates the live dictionary, so calling Update while iterating throws.
        return _lookup.Values.GetEnumerator();
    }

    /// <inheritdoc />
    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }
}
