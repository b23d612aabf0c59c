using System;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;

namespace Fenlevan.Edge.Algorithm.Models.PoseOptimization;

/// <summary>
/// Holds poses in insertion order. A correction is spread from the least confident pose since the
/// previous correction up to the newest pose.
/// </summary>
public class PoseDriftCorrector
{
    public List<PoseNode> Nodes = [];
    private DateTime _lastCorrection = DateTime.MinValue;
    private readonly float _voxelSize;
    private readonly float _yawBin;

    public PoseDriftCorrector(float voxelSize, float yawBin)
    {
        _voxelSize = voxelSize;
        _yawBin = yawBin;
    }

    public void AddPoseNode(PoseNode node)
    {
        Nodes.Add(node);
    }

    public void Clear()
    {
        Nodes.Clear();
    }


    public void CorrectDrift(Vector3 correctedPosition, Quaternion correctedRotation, DriftFalloffType falloffType = DriftFalloffType.Linear)
    {
        if (Nodes.Count == 0)
            return;

        PoseNode newest = Nodes.Last();
        // Before the first correction every node qualifies. When no node is newer than the last
        // correction, the newest node is used as the start.
        PoseNode driftStart = Nodes.Where(x => x.Timestamp > _lastCorrection)
            .OrderBy(x => x.Confidence)
            .FirstOrDefault() ?? newest;
        int driftStartIndex = Nodes.IndexOf(driftStart);

        // Drift is measured against the newest pose, which afterwards is set exactly to the
        // corrected pose.
        Vector3 cameraDrift = correctedPosition - newest.Translation;
        Quaternion cameraRotationDrift = correctedRotation * Quaternion.Inverse(newest.Rotation);

        // print the absolute drift amount in a human readable way for debugging
        Console.WriteLine($"Correcting drift: Position={cameraDrift.Length():F3}m, " +
                          $"Rotation={QuaternionToAxisAngle(cameraRotationDrift).Length() * 180f / Math.PI:F1}°");

        // from driftStartIndex to len
        Console.WriteLine($"Applying to {Nodes.Count - driftStartIndex} poses");

        // Apply corrections with falloff based on pose sequence
        for (int i = driftStartIndex; i < Nodes.Count; i++)
        {
            // The start node gets 0 and the newest gets 1. Linear example: start 2 and seven nodes
            // put node 4 at t = 0.5, so it receives half the drift.
            float falloff = CalculateFalloff(i, driftStartIndex, Nodes.Count - 1, falloffType);

            // Apply scaled position correction
            Nodes[i].Translation += cameraDrift * falloff;

            // Apply scaled rotation correction (using slerp for quaternion interpolation)
            if (falloff > 0.001f) // Only apply if meaningful falloff
            {
                Quaternion scaledDrift = Quaternion.Slerp(
                    Quaternion.Identity,
                    cameraRotationDrift,
                    falloff
                );
                // Pre-multiplying applies the drift in world frame, matching how
                // cameraRotationDrift was built as corrected times inverse(newest).
                Nodes[i].Rotation = scaledDrift * Nodes[i].Rotation; // Apply in reverse order
                                                                     // Normalize the quaternion
                Nodes[i].Rotation = Quaternion.Normalize(Nodes[i].Rotation);
            }
        }

        // Update the last pose
        Nodes.Last().Translation = correctedPosition;
        // Falloff at the last node is already 1. Assigning directly avoids rounding from the
        // slerp.
        Nodes.Last().Rotation = correctedRotation;
        // Only nodes added after this moment are eligible as the start of the next correction.
        // Node timestamps are also UTC.
        _lastCorrection = DateTime.UtcNow;
    }

    /// <summary>
    /// The end check runs first, so when start equals end the newest node still gets 1. Division
    /// happens only when start &lt; current &lt; end, so the denominator is at least 2.
    /// </summary>
    private static float CalculateFalloff(int currentIndex, int startIndex, int endIndex, DriftFalloffType falloffType)
    {
        if (currentIndex == endIndex)
            return 1.0f; // Last pose gets full correction

        if (currentIndex <= startIndex)
            return 0.0f; // First pose gets no correction

        float t = (float)(currentIndex - startIndex) / (float)(endIndex - startIndex);

        float falloff = falloffType switch
        {
            DriftFalloffType.Linear => t,
            DriftFalloffType.Quadratic => t * t,
            DriftFalloffType.Smooth => 3 * t * t - 2 * t * t * t, // Smoothstep
            DriftFalloffType.Exponential => (float)(1.0 - Math.Exp(-3.0 * t)),
            _ => t
        };

        return falloff;
    }


    // Helper method to convert quaternion to axis-angle for debugging
    private static Vector3 QuaternionToAxisAngle(Quaternion q)
    {
        // Normalize quaternion
        q = Quaternion.Normalize(q);

        // Calculate angle
        float angle = 2.0f * (float)Math.Acos(Math.Clamp(q.W, -1.0f, 1.0f));

        // Calculate axis
        float s = (float)Math.Sqrt(1.0f - q.W * q.W);
        // Near-zero angles give a zero vector instead of dividing by almost zero.
        if (s < 0.001f)
        {
            // If angle is small, avoid division by zero
            return Vector3.Zero;
        }

        Vector3 axis = new Vector3(q.X, q.Y, q.Z) / s;
        return axis * angle;
    }

    // Getter methods for the optimized poses
    public List<PoseNode> GetPoses()
    {
        // A new list, but the PoseNode objects are shared, so changing them changes the
        // corrector's poses.
        return [.. Nodes];
    }

    // Get the current camera pose
    public PoseNode GetCurrentPose()
    {
        // Null when there are no poses.
        return Nodes.LastOrDefault();
    }

    // Get the total number of poses in the sequence
    public int GetPoseCount()
    {
        return Nodes.Count;
    }

    /// <summary>
    /// Keeps the highest-scoring feature per position-and-camera-yaw voxel; on equal scores the
    /// earliest one stays. The same spot seen at different headings is kept separately.
    /// </summary>
    public IReadOnlyList<IWorldFeature> ReconstructAllWorldFeatures(CameraIntrinsic intrinsics)
    {
        var voxelMap = new Dictionary<VoxelKey, WorldFeature>();

        foreach (var p in Nodes)
        {
            var features = p.BackProjectToWorldFeature(intrinsics);
            foreach (var f in features)
            {
                var key = VoxelKey.Create(f.X, f.Y, f.Z, f.Yaw, _voxelSize, _yawBin);

                if (!voxelMap.TryGetValue(key, out var existing) || f.Score > existing.Score)
                {
                    voxelMap[key] = f;
                }
            }
        }

        return voxelMap.Values.ToList();
    }

    // Print a summary of the optimized poses
    public void PrintPoseSummary(int count = 5)
    {
        var recentPoses = Nodes.TakeLast(count);

        // Prints the requested count even when fewer poses exist.
        Console.WriteLine($"Recent {count} poses:");
        foreach (var pose in recentPoses)
        {
            Console.WriteLine($" Pos=({pose.Translation.X:F2}, {pose.Translation.Y:F2}, {pose.Translation.Z:F2})");
        }
    }

    // Calculate total distance travelled between consecutive poses
    public float CalculateTotalDistance()
    {
        // Zero for zero or one pose.
        float totalDistance = 0f;
        for (int i = 1; i < Nodes.Count; i++)
        {
            totalDistance += Vector3.Distance(Nodes[i - 1].Translation, Nodes[i].Translation);
        }
        return totalDistance;
    }
}
