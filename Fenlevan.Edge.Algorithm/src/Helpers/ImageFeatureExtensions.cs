using System.Numerics;
using Fenlevan.Edge.Algorithm.Models;

namespace Fenlevan.Edge.Algorithm.Helpers;

/// <summary>
/// Lifts image features to world features through a point buffer laid out like the image pixels
/// (row-major, a fixed number of floats per pixel with X, Y, Z first). Features on pixels without a
/// finite point are dropped.
/// </summary>
public static class ImageFeatureExtensions
{
    /// <summary>
    /// Points are used as they are; yaw is stored on every feature.
    /// </summary>
    public static IReadOnlyList<WorldFeature> ImageToWorldFeatures(this IEnumerable<ImageFeature> features,
        float[] pointBuffer, int width, int height, float yaw)
        => ImageToWorldFeatures(features, Vector3.Zero, Quaternion.Identity, pointBuffer, width, height, false, yaw);

    /// <summary>
    /// Camera-frame points are moved into the world by the camera pose: rotated first when
    /// rotatePoints is set (points not yet rotated), then offset by the translation.
    /// </summary>
    public static IReadOnlyList<WorldFeature> ImageToWorldFeatures(this IEnumerable<ImageFeature> features,
        Vector3 translation, Quaternion rotation, float[] pointBuffer, int width, int height, bool rotatePoints)
        => ImageToWorldFeatures(features, translation, rotation, pointBuffer, width, height, rotatePoints,
            MatrixUtils.GetYawDegrees(rotation));

    private static List<WorldFeature> ImageToWorldFeatures(IEnumerable<ImageFeature> features, Vector3 translation,
        Quaternion rotation, float[] pointBuffer, int width, int height, bool rotatePoints, float yaw)
    {
        int stride = pointBuffer.Length / (width * height);
        var result = new List<WorldFeature>();
        foreach (var f in features)
        {
            int u = (int)MathF.Round(f.X), v = (int)MathF.Round(f.Y);
            if (u < 0 || v < 0 || u >= width || v >= height) continue;
            int i = (v * width + u) * stride;
            var p = new Vector3(pointBuffer[i], pointBuffer[i + 1], pointBuffer[i + 2]);
            if (!float.IsFinite(p.X) || !float.IsFinite(p.Y) || !float.IsFinite(p.Z)) continue;
            if (rotatePoints) p = Vector3.Transform(p, rotation);
            p += translation;
            result.Add(new WorldFeature { X = p.X, Y = p.Y, Z = p.Z, Yaw = yaw, Score = f.Score, Descriptor = f.Descriptor });
        }
        return result;
    }
}
