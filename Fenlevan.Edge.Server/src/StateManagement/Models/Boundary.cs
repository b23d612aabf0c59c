/*
 * An axis-aligned rectangle on the X/Z plane used as a bounds check; Y plays no part in it.
 */
using System.Numerics;

namespace Fenlevan.Edge.Server.StateManagement.Models;

public class Boundary
{
    public float MinX { get; set; }
    public float MinZ { get; set; }

    public float MaxX { get; set; }
    public float MaxZ { get; set; }

    /// <summary>
    /// True only when both extents are zero, so (0, 0, 5, 0), which has zero Z extent, is not
    /// empty.
    /// </summary>
    public bool IsEmpty => MaxX == MinX && MaxZ == MinZ;

    public Boundary(float minX, float minZ, float maxX, float maxZ)
    {
        MinX = minX;
        MinZ = minZ;
        MaxX = maxX;
        MaxZ = maxZ;
    }

    public bool Equals(float minX, float minZ, float maxX, float maxZ) =>
        MinX == minX && MinZ == minZ && MaxX == maxX && MaxZ == maxZ;

    /// <summary>
    /// Both ends are inclusive: with MaxX 5, a point at X = 5 is inside.
    /// </summary>
    public bool Contains(Vector3 translation) =>
        translation.X >= MinX && translation.X <= MaxX &&
        translation.Z >= MinZ && translation.Z <= MaxZ;

    public override string ToString() => $"Min X: {MinX} Min Z: {MinZ} Max X: {MaxX} Max Z: {MaxZ}";
}
