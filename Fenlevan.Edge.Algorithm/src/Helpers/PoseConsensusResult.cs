/*
 * Reports one consensus evaluation: whether the dominant cluster was accepted, the pose built from
 * its mean, and the numbers behind the decision for progress display. Instances come only from the
 * three factory methods; EmptyFailure leaves every field at its default with Pose null.
 */
using Fenlevan.Edge.Algorithm.Models;

namespace Fenlevan.Edge.Algorithm.Helpers;

public class PoseConsensusResult
{
    public bool Success { get; set; } = false;
    public AbsolutePose? Pose { get; set; } = null;

    public int DominantClusterSize { get; set; } = 0;
    public int RequiredClusterSize { get; set; } = 0;
    public float Spread { get; set; } = 0f;
    public float MaxSpread { get; set; } = 0f;
    public float Progress { get; set; } = 0f;

    private PoseConsensusResult(PoseCluster dominant, int minCount, float maxSpread, AbsolutePose pose, bool success) {
        float sizeRatio = dominant.Poses.Count / (float)minCount;
        float spreadRatio = 1f - (dominant.Spread / maxSpread);
        // Progress is the weaker of the size and spread ratios, clamped to [0, 1]: 6 of 8 poses
        // gives 0.75, spread 1.0 against 2.5 gives 0.6, so progress is 0.6.
        float progress = Math.Clamp(MathF.Min(sizeRatio, spreadRatio), 0f, 1f);

        Success = success;
        DominantClusterSize = dominant.Poses.Count;
        RequiredClusterSize = minCount;
        Spread = dominant.Spread;
        MaxSpread = maxSpread;
        Progress = progress;
        Pose = pose;
    }

    private PoseConsensusResult() { }

    public static PoseConsensusResult EmptyFailure() {
        return new PoseConsensusResult();
    }

    public static PoseConsensusResult SuccessResult(PoseCluster dominant, int minCount, float maxSpread, AbsolutePose pose) {
        return new PoseConsensusResult(dominant, minCount, maxSpread, pose, success: true);
    }

    public static PoseConsensusResult Failure(PoseCluster dominant, int minCount, float maxSpread, AbsolutePose pose) {
        return new PoseConsensusResult(dominant, minCount, maxSpread, pose, success: false);
    }

    public override string ToString() {
        return
            $"Localization progress: {Progress * 100f:F1}% " +
            $"Cluster {DominantClusterSize}/{RequiredClusterSize} " +
            $"Spread {Spread:F2}/{MaxSpread}";
    }
}
