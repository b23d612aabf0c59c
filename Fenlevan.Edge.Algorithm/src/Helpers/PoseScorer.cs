/*
 * Rates a PnP pose estimate from three weighted terms: how closely projected points match the
 * observed features, the share of observations that are inliers, and how much of the image the
 * projected points cover. Fewer than four observations, coverage under one percent of the image,
 * or any exception gives 0.
 */
using MathNet.Numerics.LinearAlgebra;
using Fenlevan.Edge.Algorithm.Models;
using System.Drawing;

namespace Fenlevan.Edge.Algorithm.Helpers;

public static class PoseScorer
{
    public static double ComputePoseScore(
        PointProjectionResult proj,
        PnPSolverResult pnp,
        IEnumerable<IFeature> observed,
        int imageWidth,
        int imageHeight) {
        try {
            int n_observed = observed.Count();
            int n_inliers = pnp.Inliers.Count;

            if (n_observed < 4) return 0;

            double inlier_ratio = (double)n_inliers / n_observed;

            // Points and features are paired by position, so both sequences must list the same
            // points in the same order; the result is the root-mean-square pixel distance.
            double mean_reproj_error = Math.Sqrt(
                proj.ImagePoints.Zip(observed, (p, o) =>
                    (p.u - o.X) * (p.u - o.X) + (p.v - o.Y) * (p.v - o.Y))
                .Average()
            );

            // Error 0 scores 1 and error 50 scores about 0.37.
            double reproj_score = Math.Exp(-mean_reproj_error / 50.0);

            if (proj.Jacobian is not null) {
                var J = Matrix<double>.Build.Dense(proj.Jacobian.GetLength(0), proj.Jacobian.GetLength(1),
                    (r, c) => proj.Jacobian[r, c]);

                var svd = (J.TransposeThisAndMultiply(J) + (1e-6) * Matrix<double>.Build.DenseIdentity(J.ColumnCount)).Svd(false).S;
                double s_min = svd[^1];
                double stability = s_min / (s_min + 1e-4); // damping
            }

            // Compute convex hull area of visible 2D points
            double hull_area = ConvexHullArea([.. proj.ImagePoints.Select(p => new PointF((float)p.u, (float)p.v))]);
            double total_area = (double)imageWidth * imageHeight;
            double normalized_area = Math.Clamp(hull_area / total_area, 0.0, 1.0);
            double area_score = 0;
            // Too little coverage returns 0 outright, whatever the other two terms are.
            if (normalized_area < 0.01) {
                return 0;
            }
            area_score = normalized_area;

            // Combine factors
            double score = 0.7 * reproj_score + 0.25 * inlier_ratio + 0.05 * area_score;
            // Example: error 10 (score 0.82), inlier ratio 0.8 and coverage 0.3 give 0.7 * 0.82 +
            // 0.25 * 0.8 + 0.05 * 0.3 ≈ 0.79.
            return score;
        }
        catch (System.Exception) {
            Console.WriteLine("Pose scorer threw an exception..");
            return 0;
        }
    }

    /// <summary>
    /// Monotone-chain hull: points sorted by X then Y are swept forward for the lower chain and
    /// backward for the upper, popping any point that does not make a strict left turn, which also
    /// drops collinear points. Each chain's last point is the other's first, so it is removed
    /// before joining, and the shoelace formula gives the area.
    /// </summary>
    private static double ConvexHullArea(List<PointF> pts) {
        if (pts.Count < 3) return 0;
        pts.Sort((a, b) => a.X.CompareTo(b.X) == 0 ? a.Y.CompareTo(b.Y) : a.X.CompareTo(b.X));

        var lower = new List<PointF>();
        foreach (var p in pts) {
            while (lower.Count >= 2 && Cross(lower[^2], lower[^1], p) <= 0)
                lower.RemoveAt(lower.Count - 1);
            lower.Add(p);
        }

        var upper = new List<PointF>();
        for (int i = pts.Count - 1; i >= 0; i--) {
            var p = pts[i];
            while (upper.Count >= 2 && Cross(upper[^2], upper[^1], p) <= 0)
                upper.RemoveAt(upper.Count - 1);
            upper.Add(p);
        }

        lower.RemoveAt(lower.Count - 1);
        upper.RemoveAt(upper.Count - 1);
        var hull = lower.Concat(upper).ToList();
        return PolygonArea(hull);
    }

    private static double Cross(PointF a, PointF b, PointF c) =>
        (b.X - a.X) * (c.Y - a.Y) - (b.Y - a.Y) * (c.X - a.X);

    private static double PolygonArea(List<PointF> poly) {
        double sum = 0;
        for (int i = 0; i < poly.Count; i++) {
            var a = poly[i];
            var b = poly[(i + 1) % poly.Count];
            sum += a.X * b.Y - b.X * a.Y;
        }
        return Math.Abs(sum) * 0.5;
    }
}
