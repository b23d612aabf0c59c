/*
 * Lists four falloff shapes; Linear is the default zero value.
 */
namespace Fenlevan.Edge.Algorithm.Models.PoseOptimization
{
    public enum DriftFalloffType
    {
        Linear,
        Quadratic,
        Smooth,
        Exponential
    }
}
