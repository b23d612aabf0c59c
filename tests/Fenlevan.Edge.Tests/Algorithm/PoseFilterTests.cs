/*
 * Unit tests of three pose filters, built directly without a service container.
 * PoseConsensusFilter accepts map fixes, Se3ErrorStateEkf predicts and applies gated corrections,
 * and PoseDriftCorrector spreads an end-of-chain correction back along its nodes. Each test builds
 * a fresh filter and feeds it hand-made poses whose outcome can be worked out by hand.
 */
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
        // Each call is a map fix at (x, 0, 2) with score 0.9 while the odometry stays at the
        // origin, so consistent fixes must agree in x.
        PoseConsensusResult Fix(int frame, float x) =>
            filter.EvaluatePose(new AbsolutePose(new Vector3(x, 0, 2), Quaternion.Identity, 0.9), Vector3.Zero, Quaternion.Identity, frame, false);

        // Three consistent fixes are not yet enough for acceptance.
        Assert.False(Fix(0, 1.0f).Success);
        Assert.False(Fix(1, 1.2f).Success);
        Assert.False(Fix(2, 0.9f).Success);
        // A fix 20 m away is rejected and does not spoil the cluster.
        var outlier = Fix(3, 20f);
        var accepted = Fix(4, 1.1f);

        Assert.False(outlier.Success);
        Assert.True(accepted.Success);
        // 1.05 is the mean of 1.0, 1.2, 0.9 and 1.1 (4.2 / 4), so the outlier at 20 is left out of
        // the average.
        Assert.Equal(1.05f, accepted.Pose!.Translation.X, 1e-4f);
    }

    [Fact]
    public void ConsensusMovesMapCandidatesByOdometryTakenInTheirOwnFrame()
    {
        // The map is turned 90 degrees about Y from the odometry's start-up frame: a step along the
        // odometry's z is a step along the map's x.
        var filter = new PoseConsensusFilter();
        var yaw90 = Quaternion.CreateFromYawPitchRoll(MathF.PI / 2, 0, 0);
        PoseConsensusResult result = null!;
        // At frame k the map fix has x = 10 + k while the odometry has z = k. Each candidate moved
        // on to frame 3 therefore lands at (13, 0, 5).
        for (var k = 0; k < 4; k++)
            result = filter.EvaluatePose(new AbsolutePose(new Vector3(10 + k, 0, 5), yaw90, 0.9), new Vector3(0, 0, k), Quaternion.Identity, k, false);

        Assert.True(result.Success);
        Assert.InRange(Vector3.Distance(result.Pose!.Translation, new Vector3(13, 0, 5)), 0, 0.01f);
    }

    [Fact]
    public void EkfCorrectionPullsTowardTheFixAndRejectsAFarOutlier()
    {
        // The three 6x6 matrices are scaled identities: 1, 0.01 and 0.5.
        var ekf = new Se3ErrorStateEkf(Vector3.Zero, Quaternion.Identity,
            DenseMatrix.CreateIdentity(6), DenseMatrix.CreateIdentity(6) * 0.01, DenseMatrix.CreateIdentity(6) * 0.5);
        // Predict adds the step exactly, so x goes from 0 to 1.
        ekf.Predict(new Vector3(1, 0, 0), Quaternion.Identity);
        Assert.Equal(1f, ekf.Position.X, 1e-5f);

        ekf.Correct(new Vector3(1.5f, 0, 0), Quaternion.Identity, 0.5);
        // The correction moves the position only part of the way from 1 toward 1.5.
        Assert.InRange(ekf.Position.X, 1.2f, 1.49f);

        var before = ekf.Position;
        // A fix 99 m from the estimate is gated out and leaves the position exactly unchanged.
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
        // The 1 m correction at the end grows linearly along the chain, i / 4 for node i, so the
        // first node does not move.
        Assert.Equal([0f, 0.25f, 0.5f, 0.75f, 1f], z);
        Assert.Equal(new Vector3(4, 0, 1), corrector.GetCurrentPose().Translation);
    }
}
