/*
 * A mapped 3D feature with its world position, its heading yaw in degrees, a score and a
 * descriptor; it can be matched as an IWorldFeature.
 */
namespace Fenlevan.Edge.Algorithm.Models;

public class WorldFeature : IWorldFeature
{
    public float X { get; set; }
    public float Y { get; set; }
    public float Z { get; set; }
    public float Yaw { get; set; }
    public float Score { get; set; }
    public float[] Descriptor { get; set; }
}
