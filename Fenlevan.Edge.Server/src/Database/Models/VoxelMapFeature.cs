/*
 * Stores one world feature of a voxel map: position, yaw, score, descriptor, observation times and
 * sync flag.
 */
using Fenlevan.Edge.Algorithm.Models;

namespace Fenlevan.Edge.Server.Database.Models;

public class VoxelMapFeature : IWorldFeature
{
    public long Id { get; set; }
    public int VoxelMapId { get; set; }
    public VoxelMap VoxelMap { get; set; }
    public float X { get; set; }
    public float Y { get; set; }
    public float Z { get; set; }
    public float Yaw { get; set; }
    public float Score { get; set; }
    public float[] Descriptor { get; set; }
    public DateTime LastObserved { get; set; }
    public DateTime? ServerTimestamp { get; set; }
    public bool Synchronized { get; set; }

    /// <summary>
    /// Copies only position, yaw, score and descriptor. Id, the map link, both timestamps and
    /// Synchronized stay unchanged. The descriptor array is shared with the source, not cloned.
    /// </summary>
    public void SetValues(IWorldFeature feature)
    {
        X = feature.X;
        Y = feature.Y;
        Z = feature.Z;
        Yaw = feature.Yaw;
        Score = feature.Score;
        Descriptor = feature.Descriptor;
    }
}
