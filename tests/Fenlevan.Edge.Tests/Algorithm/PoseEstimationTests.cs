/*
 * Checks pose estimation and depth segmentation against synthetic views. Render ray-casts a
 * textured room at one pose, MapFrom projects that view's features into a world map and
 * initializes an estimator with it, and a second rendering from a nearby pose must be localized
 * back to within 0.15 m and 2 degrees. AssertPose holds those shared tolerances. The Python
 * collection gives every test the one shared PythonFixture container.
 */
using System.Numerics;
using Fenlevan.Edge.Algorithm.Helpers;
using Fenlevan.Edge.Algorithm.Interfaces;
using Fenlevan.Edge.Algorithm.Localize;
using Fenlevan.Edge.Algorithm.Models;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace Fenlevan.Edge.Tests.Algorithm;

[Collection("Python")]
public class PoseEstimationTests(PythonFixture fixture)
{
    private const int W = 320, H = 240;
    /// <summary>
    /// Render hard-codes the same 300 px focal length and (160, 120) centre as K, so changing W, H
    /// or K means changing Render too.
    /// </summary>
    private static readonly CameraIntrinsic K = new(300, 300, 160, 120, [], W, H, 1, 1);

    /// <summary>
    /// Turns degrees into radians for a rotation about +Y; for example, 90 gives π/2.
    /// </summary>
    private static Quaternion Yaw(float deg) => Quaternion.CreateFromAxisAngle(Vector3.UnitY, deg * MathF.PI / 180);

    /// <summary>
    /// Ray-casts a box room (walls x=±3, z=±6, floor y=1.5, ceiling y=-2; y down) tiled with 0.25 m
    /// cells of hashed grey levels. Gives BGRA pixels and camera-frame XYZ (4 floats a pixel).
    /// </summary>
    private static (byte[] Image, float[] Points) Render(Vector3 pos, float yawDeg, int seed)
    {
        var q = Yaw(yawDeg);
        var img = new byte[W * H * 4];
        var pts = new float[W * H * 4];
        (int Axis, float Value)[] planes = [(0, -3), (0, 3), (1, -2), (1, 1.5f), (2, -6), (2, 6)];
        for (int v = 0; v < H; v++)
        for (int u = 0; u < W; u++)
        {
            // A pinhole ray with z = 1; for example, pixel (310, 120) gives (0.5, 0, 1).
            var dc = new Vector3((u - 160f) / 300f, (v - 120f) / 300f, 1f);
            // Only the direction is rotated into the world, so the hit below adds pos separately.
            var d = Vector3.Transform(dc, q);
            float best = float.MaxValue; int axis = 0;
            foreach (var (a, value) in planes)
            {
                // Gives the distance along d to the plane where coordinate a equals value. A ray
                // parallel to the plane gives an infinite or NaN t, which both comparisons below
                // reject.
                float t = (value - pos[a]) / d[a];
                // The nearest plane ahead wins. The camera must stay inside the box, or some rays
                // find no plane and best stays float.MaxValue.
                if (t > 0 && t < best) { best = t; axis = a; }
            }
            var hit = pos + best * d;
            // The cell indices come from the two axes other than the hit plane's. For example, a
            // hit on the wall x = 3 uses y and z, and y = 0.6 gives floor(2.4) = 2.
            int ia = (int)MathF.Floor(hit[(axis + 1) % 3] / 0.25f), ib = (int)MathF.Floor(hit[(axis + 2) % 3] / 0.25f);
            // Mixes the cell indices, the face axis and the seed into one value, so each 0.25 m
            // cell gets its own grey and another seed retextures the room.
            uint h = (uint)(ia * 73856093 ^ ib * 19349663 ^ axis * 83492791 ^ seed * 2654435761u);
            h ^= h >> 13; h *= 0x5bd1e995; h ^= h >> 15;
            int i = (v * W + u) * 4;
            // h % 176 lies in 0..175, so every grey falls in 40..215.
            img[i] = img[i + 1] = img[i + 2] = (byte)(40 + h % 176);
            img[i + 3] = 255;
            // Rotation keeps length, so the unrotated ray times t is the camera-frame hit, and its
            // z equals t. The fourth float stays 0.
            var pc = dc * best;
            (pts[i], pts[i + 1], pts[i + 2]) = (pc.X, pc.Y, pc.Z);
        }
        return (img, pts);
    }

    private IPoseEstimator MapFrom(Vector3 pos, float yawDeg, int seed)
    {
        var (img, pts) = Render(pos, yawDeg, seed);
        // The features are placed in the world using the same pose that rendered the view.
        var map = fixture.Services.GetRequiredService<IFeatureExtractor>()
            .ExtractAndProjectWorldFeatures(img, pts, pos, Yaw(yawDeg), K, 4);
        // This check fails early when the texture yields too few features, before any pose is
        // asked for.
        Assert.True(map.Count > 200);
        var estimator = fixture.Services.GetRequiredService<IPoseEstimator>();
        estimator.Initialize([.. map]);
        return estimator;
    }

    private static void AssertPose(AbsolutePose? pose, Vector3 pos, float yawDeg)
    {
        Assert.NotNull(pose);
        Assert.True(Vector3.Distance(pose.Translation, pos) < 0.15f, pose.ToString());
        Assert.InRange(MatrixUtils.GetYawDegrees(pose.Rotation), yawDeg - 2, yawDeg + 2);
        Assert.InRange(pose.Score, 0.5, 1.0);
    }

    [Fact]
    public void PoseIsRecoveredFromAnImageAgainstAMapOfAnotherView()
    {
        // The query view uses the same seed, so its room texture matches the map's, while it is
        // moved by (0.4, -0.1, 0.5) and turned 6 degrees.
        var estimator = MapFrom(Vector3.Zero, 0, seed: 1);
        var pos = new Vector3(0.4f, -0.1f, 0.5f);
        var (img, _) = Render(pos, 6, seed: 1);

        AssertPose(estimator.ComputeAbsolutePose(K, img, W, H, 4), pos, 6);
    }

    [Fact]
    public void PoseIsRecoveredWithAPriorAndTooFewMatchesGiveNull()
    {
        var estimator = MapFrom(new Vector3(0.5f, 0, -1), -10, seed: 2);
        var pos = new Vector3(0.2f, 0.1f, -0.6f);
        var (img, _) = Render(pos, -4, seed: 2);
        var features = fixture.Services.GetRequiredService<IFeatureExtractor>().ExtractImageFeatures(img, W, H, 4);
        // The prior is given as the solver's world-to-camera pose.
        var toCamera = Quaternion.Inverse(Yaw(-5));
        // With rotation R and camera position c, the world-to-camera translation is -R⁻¹c. The
        // prior (0.25, 0.1, -0.7) at -5 degrees is about 0.11 m and 1 degree off the true pose.
        var prior = Vector3.Transform(-new Vector3(0.25f, 0.1f, -0.7f), toCamera);

        AssertPose(estimator.ComputeAbsolutePose(K, features, prior, toCamera), pos, -4);
        // Three features are too few for any pose, so the estimator must return null.
        Assert.Null(estimator.ComputeAbsolutePose(K, [.. features.Take(3)]));
    }

    [Fact]
    public void DepthSegmentationFindsANearBlockerAndNoneInAnEmptyView()
    {
        const int w = 160, h = 120;
        var segmentation = fixture.Services.GetRequiredService<IDepthSegmentation>();
        segmentation.Initialize(3f, 0.2f, true);
        // The first frame is a flat 8 m background with an all-zero image.
        var depth = Enumerable.Repeat(8f, w * h).ToArray();
        var image = new byte[w * h * 4];

        var empty = segmentation.ProcessFrame(depth, image, w, h, 4);
        // Writes a block at 1.5 m over x 50..109 and y 40..89. Both indices [60, 80] lie inside it
        // in either order, and [10, 10] lies outside.
        for (int y = 40; y < 90; y++)
        for (int x = 50; x < 110; x++)
            depth[y * w + x] = 1.5f;
        // The same instance processes the second frame right after the empty one.
        var blocked = segmentation.ProcessFrame(depth, image, w, h, 4);

        Assert.DoesNotContain(true, empty.fullBlockers.Cast<bool>());
        Assert.True(blocked.fullBlockers[60, 80]);
        Assert.False(blocked.fullBlockers[10, 10]);
        Assert.Equal(1.5f, blocked.alertDistance, 0.01f);
    }
}
