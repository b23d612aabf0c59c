/*
 * Holds projected pixel coordinates (u, v), a Jacobian and a success flag.
 */
namespace Fenlevan.Edge.Algorithm.Models;

public class PointProjectionResult
{
    public List<(double u, double v)> ImagePoints { get; } = [];
    public double[,] Jacobian { get; set; }
    public bool Success { get; set; }
}
