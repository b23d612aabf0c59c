/*
 * The PnP output: Inliers are indices into the input point arrays, and the rotation vector is
 * converted by MatrixUtils.Rodrigues.
 */
namespace Fenlevan.Edge.Algorithm.Models;

public class PnPSolverResult
{
    public bool Success { get; set; }
    public List<int> Inliers { get; } = [];

    public double[] RotationVector { get; set; }
    public double[] TranslationVector { get; set; }
}
