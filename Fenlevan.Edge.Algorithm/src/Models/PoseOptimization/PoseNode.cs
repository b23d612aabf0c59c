/*
 * Stores one camera pose with its landmarks, a confidence value and a UTC creation time.
 * BackProjectToWorldFeature lifts each landmark into world space. It unprojects the pixel with the
 * pinhole intrinsics, scales the result by the landmark distance, rotates it by the node's
 * rotation and adds the node's translation. Every feature it produces carries the node's yaw, not
 * a per-feature heading.
 */
using System.Collections.Generic;
using System.Linq;
using System.Numerics;
using Fenlevan.Edge.Algorithm.Helpers;

namespace Fenlevan.Edge.Algorithm.Models.PoseOptimization;

public class PoseNode
{
    public Vector3 Translation { get; set; }         // position of camera
    public Quaternion Rotation { get; set; }       // orientation of camera
    public DateTime Timestamp { get; set; }
    public float Confidence { get; set; }             // RANSAC inliers %, etc.
    public IReadOnlyList<Landmark> Landmarks { get; set; }
    public PoseNode(Vector3 translation, Quaternion rotation, IReadOnlyList<Landmark> landmarks, float confidence)
    {
        Translation = translation;
        Rotation = rotation;
        Landmarks = landmarks;
        Confidence = confidence;
        // PoseDriftCorrector compares this UTC timestamp with the time of its last correction.
        Timestamp = DateTime.UtcNow;
    }

    public List<WorldFeature> BackProjectToWorldFeature(CameraIntrinsic intrinsics)
    {
        var worldFeatures = new List<WorldFeature>(Landmarks.Count);

        foreach (var lm in Landmarks)
        {
            // Pixel coords
            float u = lm.ImageFeature.X;
            float v = lm.ImageFeature.Y;

            // Normalized coords (pinhole)
            float xUnproj = (u - intrinsics.Cx) / intrinsics.Fx;
            // With u=400, Cx=320, Fx=800 and a distance of 2, xUnproj=0.1, so the camera-space X
            // is 0.2 and Z is 2.
            float yUnproj = (v - intrinsics.Cy) / intrinsics.Fy;

            // Point in camera coords
            var Xc = new Vector3(
                xUnproj * lm.Distance,
                yUnproj * lm.Distance,
                lm.Distance
            );

            // Transform to world
            var Rmat = Matrix4x4.CreateFromQuaternion(Rotation);
            // The quaternion rotates the camera-space point into the world frame, and Translation,
            // the camera position, is then added.
            Vector3 worldPos = Vector3.Transform(Xc, Rmat) + Translation;

            // The descriptor array reference is shared with the image feature rather than copied.
            worldFeatures.Add(new WorldFeature
            {
                X = worldPos.X,
                Y = worldPos.Y,
                Z = worldPos.Z,
                Yaw = MatrixUtils.GetYawDegrees(Rotation),
                Score = lm.ImageFeature.Score,
                Descriptor = lm.ImageFeature.Descriptor
            });
        }

        return worldFeatures;
    }
}
