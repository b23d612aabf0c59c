/*
 * Holds a group of absolute poses and recomputes three summaries after each AddPose or
 * ApplyMotion: a per-axis median translation, a sign-aligned average rotation, and Spread, the
 * mean distance of the poses from that median. Clear empties the list without recomputing them, so
 * the old values remain until the next AddPose.
 */
using Fenlevan.Edge.Algorithm.Models;
using System.Numerics;

namespace Fenlevan.Edge.Algorithm.Helpers;

public class PoseCluster
{
    public Vector3 MeanTranslation { get; private set; }
    public Quaternion MeanRotation { get; private set; }
    public int LastFrame { get; private set; }
    public float Spread { get; private set; }

    public List<AbsolutePose> Poses = new();

    public void AddPose(int frame, AbsolutePose pose) {
        LastFrame = frame;
        Poses.Add(pose);
        Update();
    }

    public void Clear() { Poses.Clear(); }

    public void ApplyMotion(Vector3 translation, Quaternion rotation) {
        foreach (var pose in Poses) {
            // Mutates the stored AbsolutePose objects in place, so any other holder of these
            // instances sees the shift too. The step is in the body frame of the previous odometry
            // pose, so each pose takes it in its own frame.
            pose.Translation += Vector3.Transform(translation, pose.Rotation);
            pose.Rotation = rotation * pose.Rotation;
        }
        Update();
    }

    private void Update() {
        // MeanTranslation is the per-axis median, so one outlying pose does not pull it; e.g. x =
        // 0, 1, 5 gives median 1 and Spread (1 + 0 + 4) / 3 ≈ 1.67.
        MeanTranslation = CalculateMedianTranslation(Poses);
        MeanRotation = AverageQuaternion(Poses);

        float totalDist = 0f;
        foreach (var p in Poses)
            totalDist += Vector3.Distance(p.Translation, MeanTranslation);
        Spread = totalDist / Poses.Count;
    }

    private static Vector3 CalculateMedianTranslation(List<AbsolutePose> poses) {
        float Median(IEnumerable<float> values) {
            var arr = values.OrderBy(v => v).ToArray();
            int n = arr.Length / 2;
            // Even counts average the two middle values, e.g. 1, 2, 4, 9 gives 3.
            return (arr.Length % 2 != 0) ? arr[n] : (arr[n - 1] + arr[n]) * 0.5f;
        }

        return new Vector3(
            Median(poses.Select(p => p.Translation.X)),
            Median(poses.Select(p => p.Translation.Y)),
            Median(poses.Select(p => p.Translation.Z))
        );
    }

    private static Quaternion AverageQuaternion(List<AbsolutePose> poses) {
        if (poses.Count == 0) return Quaternion.Identity;

        Vector4 sum = Vector4.Zero;
        Vector4 reference =
            new Vector4(poses[0].Rotation.X, poses[0].Rotation.Y,
                        poses[0].Rotation.Z, poses[0].Rotation.W);

        foreach (var pose in poses) {
            Vector4 q =
                new Vector4(pose.Rotation.X, pose.Rotation.Y,
                            pose.Rotation.Z, pose.Rotation.W);

            // q and -q are the same rotation, so each quaternion is flipped toward the first pose
            // before summing; otherwise (0,0,0,1) and (0,0,0,-1) would cancel to zero.
            if (Vector4.Dot(reference, q) < 0f)
                q = -q;

            sum += q;
        }

        sum /= poses.Count;
        // Normalizing returns the component-wise mean to a unit quaternion.
        sum = Vector4.Normalize(sum);

        return new Quaternion(sum.X, sum.Y, sum.Z, sum.W);
    }
}
