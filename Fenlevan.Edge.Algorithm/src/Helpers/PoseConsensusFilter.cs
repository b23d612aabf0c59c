/*
 * Runs once per frame: it carries every cluster forward by the odometry step since the previous
 * call, files the new absolute pose into the nearest compatible cluster or a new one, drops
 * clusters not fed for more than CLUSTER_MAX_AGE frames, and picks a dominant cluster. Before
 * localization the dominant cluster is the largest; afterwards a score weighs pose count against
 * distance from the odometry pose. Acceptance reduces the filter to the dominant cluster holding
 * only the accepted mean.
 */
using Fenlevan.Edge.Algorithm.Models;
using System.Numerics;

namespace Fenlevan.Edge.Algorithm.Helpers;

/// <summary>
/// Groups absolute pose estimates into clusters that are moved by each frame's odometry step,
/// and accepts the mean pose of a dominant cluster once it is large and tight enough.
/// </summary>
public class PoseConsensusFilter
{
    private const float CLUSTER_TRANSLATION_RADIUS = 4.5f;
    private const float CLUSTER_ROTATION_RADIUS = 15f;
    private const int CLUSTER_MAX_AGE = 30;

    private readonly List<PoseCluster> _clusters = new();

    /// <summary>
    /// Odometry pose from the previous call; null before the first call, whose delta is therefore
    /// zero translation and identity rotation.
    /// </summary>
    private Vector3? _lastVoTranslation;
    private Quaternion? _lastVoRotation;
    private PoseCluster? _lastDominant;

    private const int CLUSTER_MIN_COUNT = 8;
    private const float CLUSTER_MAX_SPREAD = 2.5f;

    private const int RELAXED_CLUSTER_MIN_COUNT = 4;
    private const float RELAXED_CLUSTER_MAX_SPREAD = 3.5f;

    private const float PENALTY_START = 8f;
    private const float PENALTY_FULL = 30f;

    private (Vector3 deltaTranslation, Quaternion deltaRotation) CalculateDeltas(Vector3 translation, Quaternion rotation) {
        Vector3 deltaTranslation = Vector3.Zero;
        Quaternion deltaRotation = Quaternion.Identity;

        if (_lastVoTranslation is not null && _lastVoRotation is not null) {
            // The step in the body frame of the last odometry pose: each cluster pose applies it in
            // its own frame, so it holds whether or not the odometry frame agrees with the map yet.
            deltaTranslation = Vector3.Transform(translation - _lastVoTranslation.Value, Quaternion.Inverse(_lastVoRotation.Value));
            // Pre-multiplying applies this delta in the same order ApplyMotion uses, so cluster
            // poses turn as the odometry does.
            deltaRotation = rotation * Quaternion.Inverse(_lastVoRotation.Value); // Relative rotation between frames
        }

        _lastVoTranslation = translation;
        _lastVoRotation = rotation;

        return (deltaTranslation, deltaRotation);
    }

    public PoseConsensusResult EvaluatePose(
    AbsolutePose pose,
    Vector3 voTranslation,
    Quaternion voRotation,
    int frame,
    bool isLocalized,
    float relaxedTranslationThreshold = 1.8f,
    float relaxedRotationThreshold = 7.0f) {
        // Clusters are moved before matching so their means are compared against the new pose at
        // this frame's instant.
        var (dt, dr) = CalculateDeltas(voTranslation, voRotation);
        foreach (var cluster in _clusters)
            cluster.ApplyMotion(dt, dr);

        PoseCluster? bestCluster = null;
        float minDistance = float.MaxValue;

        // Add pose to cluster
        foreach (var cluster in _clusters) {
            float dist = Vector3.Distance(cluster.MeanTranslation, pose.Translation);
            float angleDeg = QuaternionAngleDegrees(cluster.MeanRotation, pose.Rotation);

            // A cluster qualifies only inside both the translation and rotation radii; among those
            // the smallest translation distance wins, and rotation only gates.
            if (dist < CLUSTER_TRANSLATION_RADIUS &&
                angleDeg < CLUSTER_ROTATION_RADIUS &&
                dist < minDistance) {
                minDistance = dist;
                bestCluster = cluster;
            }
        }

        if (bestCluster == null) {
            bestCluster = new PoseCluster();
            _clusters.Add(bestCluster);
        }

        bestCluster.AddPose(frame, pose);

        // Pruning runs after adding, so the cluster just fed always survives; one last fed 31 or
        // more frames ago is dropped.
        _clusters.RemoveAll(c => frame - c.LastFrame > CLUSTER_MAX_AGE || c.Poses.Count == 0);

        PoseCluster? dominant = null;

        if (!isLocalized) {
            // Ties on count go to the cluster earlier in the list, because OrderByDescending keeps
            // equal elements in order.
            dominant = _clusters.OrderByDescending(c => c.Poses.Count).FirstOrDefault();
        }
        else {
            float bestCombinedScore = float.MinValue;

            foreach (var c in _clusters) {
                float dist = Vector3.Distance(c.MeanTranslation, voTranslation);
                float multiplier = CalculateDistanceMultiplier(dist);
                // Example: a cluster 10 units from the odometry position gets multiplier 1.011 and
                // requiredMin ceil(8.09) = 9; with 12 poses the ratio is 1.33, bonus 0.08,
                // proximity 0.75, giving 1.33 + 0.08 + 0.75 - 1 ≈ 1.16.
                int requiredMin = (int)MathF.Ceiling(CLUSTER_MIN_COUNT * multiplier);

                float proximityWeight = CalculateProximityWeight(dist);

                float countRatio = (float)c.Poses.Count / requiredMin;

                // A bonus only once the count ratio exceeds 1.2, e.g. ratio 2.0 adds 0.8 * 0.6 =
                // 0.48.
                float excessCountBonus = Math.Max(0f, countRatio - 1.2f);

                float combinedScore =
                    countRatio
                    + excessCountBonus * 0.6f
                    + proximityWeight - 1.0f;

                if (c == _lastDominant) combinedScore += 0.15f; // stability bias

                if (combinedScore > bestCombinedScore) {
                    bestCombinedScore = combinedScore;
                    dominant = c;
                }
            }
        }

        if (dominant == null) return PoseConsensusResult.EmptyFailure();

        bool useRelaxed = !isLocalized;
        if (!useRelaxed) {
            float relaxDist = Vector3.Distance(dominant.MeanTranslation, voTranslation);
            float relaxAngle = QuaternionAngleDegrees(dominant.MeanRotation, voRotation);
            // Once localized, a dominant cluster within these thresholds of the odometry pose is
            // held to the relaxed limits (4 poses, spread below 3.5); a farther one needs the
            // distance-scaled count and spread below 2.5.
            if (relaxDist < relaxedTranslationThreshold && relaxAngle < relaxedRotationThreshold) {
                useRelaxed = true;
            }
        }

        int effectiveMin;
        float effectiveMaxSpread;

        if (useRelaxed) {
            effectiveMin = RELAXED_CLUSTER_MIN_COUNT;
            effectiveMaxSpread = RELAXED_CLUSTER_MAX_SPREAD;
        }
        else {
            float distFromVO = Vector3.Distance(dominant.MeanTranslation, voTranslation);
            float multiplier = CalculateDistanceMultiplier(distFromVO);
            effectiveMin = (int)MathF.Ceiling(CLUSTER_MIN_COUNT * multiplier);
            effectiveMaxSpread = CLUSTER_MAX_SPREAD;
        }

        var bestPose = new AbsolutePose {
            Translation = dominant.MeanTranslation,
            Rotation = dominant.MeanRotation,
            Score = dominant.Poses.Average(p => p.Score),
        };

        bool successByCount = dominant.Poses.Count >= effectiveMin;
        bool successBySpread = dominant.Spread < effectiveMaxSpread;

        if (successByCount && successBySpread) {
            // On success every other cluster is discarded and the dominant one restarts from the
            // single accepted pose, so its count rebuilds from one; keeping the same object lets
            // the stability bias find it through _lastDominant.
            _clusters.Clear();
            dominant.Clear();
            dominant.AddPose(frame, bestPose);
            _clusters.Add(dominant);
            _lastDominant = dominant;

            return PoseConsensusResult.SuccessResult(dominant, effectiveMin, effectiveMaxSpread, bestPose);
        }

        return PoseConsensusResult.Failure(dominant, effectiveMin, effectiveMaxSpread, bestPose);
    }

    /// <summary>
    /// Weight falls quadratically from 1 at distance 0 to 0 at 20, is raised by 1.35 below distance
    /// 5, then clamped to [0.5, 1.35]: distance 4 gives about 1.30, distance 5 gives 0.94, distance
    /// 20 or more gives 0.5.
    /// </summary>
    private static float CalculateProximityWeight(float distance) {
        const float close = 5.0f;
        const float far = 20.0f;

        float normalized = distance / far;
        normalized = Math.Clamp(normalized, 0f, 1f);

        float weight = 1f - (normalized * normalized);

        if (distance < close)
            weight *= 1.35f;

        return Math.Clamp(weight, 0.5f, 1.35f);
    }

    /// <summary>
    /// Returns 1 up to distance 8, then rises quadratically to 2.3 at distance 30 and stays there,
    /// so the required count runs from 8 to ceil(18.4) = 19.
    /// </summary>
    private static float CalculateDistanceMultiplier(float distance) {
        float normalized = (distance - PENALTY_START) / (PENALTY_FULL - PENALTY_START);
        normalized = Math.Clamp(normalized, 0f, 1f);
        normalized = normalized * normalized;

        return 1f + (normalized * 1.3f);
    }

    private static float QuaternionAngleDegrees(Quaternion a, Quaternion b) {
        // The absolute value covers q and -q naming the same rotation, and the clamp keeps
        // rounding above 1 from making Acos return NaN; the angle is twice the half-angle, so a
        // dot of 0.9914 is about 15 degrees.
        float dot = Math.Abs(Quaternion.Dot(a, b));
        dot = Math.Min(dot, 1.0f);
        return (float)(Math.Acos(dot) * 2.0 * 180.0 / Math.PI);
    }
}
