/*
 * Extends a 2D feature with a Z coordinate and yaw.
 */
using System.Numerics;

namespace Fenlevan.Edge.Algorithm.Models
{
    public interface IWorldFeature : IFeature
    {
        float Z { get; set; }
        float Yaw { get; set; }
    }
}
