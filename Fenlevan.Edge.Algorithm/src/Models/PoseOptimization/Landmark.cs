/*
 * Pairs an image feature with a distance that PoseNode uses as the camera-space depth Z when
 * back-projecting.
 */
namespace Fenlevan.Edge.Algorithm.Models.PoseOptimization;

public class Landmark
{
    public ImageFeature ImageFeature { get; set; }
    public float Distance { get; set; }

    public Landmark(ImageFeature imageFeature, float distance)
    {
        ImageFeature = imageFeature;
        Distance = distance;
    }
}
