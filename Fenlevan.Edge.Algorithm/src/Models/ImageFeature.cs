/*
 * A detected keypoint: its pixel position, a detector score and a descriptor vector.
 */
namespace Fenlevan.Edge.Algorithm.Models;

public class ImageFeature : IFeature
{
    public float X { get; set; }
    public float Y { get; set; }
    public float Score { get; set; }
    public float[] Descriptor { get; set; }
}
