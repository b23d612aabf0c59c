using System.Numerics;
using Fenlevan.Edge.Algorithm.Helpers;
using Fenlevan.Edge.Algorithm.Models;
using Fenlevan.Edge.Algorithm.Models.PoseOptimization;
using MathNet.Numerics.LinearAlgebra.Double;
using Xunit;

namespace Fenlevan.Edge.Tests.Algorithm;

public class PoseFilterTests
{
    [Fact]
    public void ConsensusAcceptsAConsistentClusterAndNotAnOutlier()
    {
        var filter = new PoseConsensusFilter();
        PoseConsensusResult Fix(int frame, float x) =>
            filter.EvaluatePose(new AbsolutePose(new Vector3(x, 0, 2), Quaternion.Identity, 0.9), Vector3.Zero, Quaternion.Identity, frame, false);

        Assert.False(Fix(0, 1.0f).Success);
        Assert.False(Fix(1, 1.2f).Success);
        Assert.False(Fix(2, 0.9f).Success);
        var outlier = Fix(3, 20f);
        var accepted = Fix(4, 1.1f);

        Assert.False(outlier.Success);
        Assert.True(accepted.Success);
        Assert.Equal(1.05f, accepted.Pose!.Translation.X, 1e-4f);
    }

    [Fact]
    public void EkfCorrectionPullsTowardTheFixAndRejectsAFarOutlier()
    {
        var ekf = new Se3ErrorStateEkf(Vector3.Zero, Quaternion.Identity,
            DenseMatrix.CreateIdentity(6), DenseMatrix.CreateIdentity(6) * 0.01, DenseMatrix.CreateIdentity(6) * 0.5);
        ekf.Predict(new Vector3(1, 0, 0), Quaternion.Identity);
        Assert.Equal(1f, ekf.Position.X, 1e-5f);

        ekf.Correct(new Vector3(1.5f, 0, 0), Quaternion.Identity, 0.5);
        Assert.InRange(ekf.Position.X, 1.2f, 1.49f);

        var before = ekf.Position;
        ekf.Correct(new Vector3(100, 0, 0), Quaternion.Identity, 0.5);
        Assert.Equal(before, ekf.Position);
    }

    [Fact]
    public void DriftCorrectionSpreadsTheEndCorrectionOverTheChain()
    {
        var corrector = new PoseDriftCorrector(0.5f, 10f);
        for (int i = 0; i < 5; i++)
            corrector.AddPoseNode(new PoseNode(new Vector3(i, 0, 0), Quaternion.Identity, [], i == 0 ? 0.1f : 0.9f));

        corrector.CorrectDrift(new Vector3(4, 0, 1), Quaternion.Identity);

        var z = corrector.GetPoses().Select(p => p.Translation.Z).ToArray();
        Assert.Equal([0f, 0.25f, 0.5f, 0.75f, 1f], z);
        Assert.Equal(new Vector3(4, 0, 1), corrector.GetCurrentPose().Translation);
    }
}
