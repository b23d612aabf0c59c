/*
 * Estimates an absolute camera pose by matching image features against a map of world features
 * held by the matcher. Initialize hands the map to the matcher. The byte-buffer overload first
 * extracts features, then runs the feature overload with no pose guess. The feature path matches
 * features, solves PnP with RANSAC, scores the pose by reprojecting the inliers, and converts the
 * solver's rotation vector into a camera position and a yaw-only orientation. It returns null when
 * there are too few matches or inliers, or when the result is not finite.
 */
using System.Diagnostics;
using System.Numerics;
using Microsoft.Extensions.Logging;
using Fenlevan.Edge.Algorithm.Helpers;
using Fenlevan.Edge.Algorithm.Interfaces;
using Fenlevan.Edge.Algorithm.Models;
using Fenlevan.Edge.Algorithm.Models.PoseOptimization;

namespace Fenlevan.Edge.Algorithm.Localize;

public class DefaultPoseEstimator : IPoseEstimator
{
    private readonly ILogger _logger;
    private readonly IFeatureExtractor _featureExtractor;
    private readonly IFeatureMatcher<ImageFeature, IWorldFeature> _featureMatcher;
    private readonly IPnPSolver _solver;
    private readonly IPointProjector _pointProjector;

    public DefaultPoseEstimator(ILogger<DefaultPoseEstimator> logger, IFeatureExtractor featureExtractor, IFeatureMatcher<ImageFeature, IWorldFeature> featureMatcher, IPnPSolver solver, IPointProjector pointProjector)
    {
        _featureExtractor = featureExtractor;
        _featureMatcher = featureMatcher;
        _solver = solver;
        _pointProjector = pointProjector;
        _logger = logger;
    }

    public AbsolutePose? ComputeAbsolutePose(
        CameraIntrinsic intrinsics,
        IReadOnlyList<ImageFeature> imageFeatures,
        Vector3? currentTranslation = default,
        Quaternion? currentRotation = default
    )
    {
        long startTime = Stopwatch.GetTimestamp();
        // Each match pairs an image feature (Item1) with a world feature (Item2); the two
        // threshold values only take meaning inside the matcher.
        var matches = _featureMatcher.FindGoodMatches(imageFeatures, acceptableDistance: 0.85f, ratioThreshold: 1.2f);

        // Fewer than 5 matches returns null before the solver runs.
        if (matches.Matches.Count < 5)
        {
            return null; // we need at least 5 points to localize, 4 for pnp solver
        }
        var worldMatches = matches.Matches.Select(m => m.Item2).ToArray();
        var imageMatches = matches.Matches.Select(m => m.Item1).ToArray();
        PnPSolverResult? pnpResult = null;
        // An extrinsic guess is used only when both a translation and a rotation are given; the
        // byte-buffer overload passes neither.
        pnpResult = _solver.SolvePnPRansac(
            objectPoints: worldMatches,
            imagePoints: imageMatches,
            cameraMatrix: intrinsics.K,
            distCoeffs: intrinsics.DistortionFactor,
            useExtrinsicGuess: currentTranslation.HasValue && currentRotation.HasValue,
            initialTranslation: currentTranslation,
            initialRotation: currentRotation,
            iterationsCount: 500,
            reprojectionError: 12.0f,
            confidence: 0.99,
            flags: (int)PnPFlags.EPNP);

        // Inliers are indices into the match arrays; a null result or fewer than 4 inliers gives
        // null and a trace log.
        if (pnpResult == null || pnpResult.Inliers.Count < 4)
        {
            _logger.LogTrace("Failed to get PnP result: {count}", pnpResult?.Inliers.Count);
            return null;
        }
        // Both arrays were built from the same match list in the same order, so one index selects
        // a matching image/world pair; these lazy sequences are enumerated inside the scoring
        // call.
        var reprojFeatureInliers = pnpResult.Inliers.Select(idx => imageMatches[idx]);
        var reprojWorldInliers = pnpResult.Inliers.Select(idx => worldMatches[idx]);
        var score = PoseScorer.ComputePoseScore(_pointProjector.ProjectPoints(reprojWorldInliers, pnpResult.RotationVector, pnpResult.TranslationVector, intrinsics.K, intrinsics.DistortionFactor), pnpResult, reprojFeatureInliers, intrinsics.ImageWidth, intrinsics.ImageHeight);

        // R and t are double arrays, so the array constructor of AbsolutePose is used, and it
        // keeps only the yaw of cameraRotation.
        var R = MatrixUtils.Rodrigues(pnpResult.RotationVector);
        var t = MatrixUtils.GetCameraPositionWorld(R, pnpResult.TranslationVector);
        // Transposing a rotation matrix inverts it, turning the solver's world-to-camera rotation
        // into the camera's orientation in the world.
        var cameraRotation = MatrixUtils.Transpose3x3Matrix(R);
        var pose = new AbsolutePose(t, cameraRotation, score);
        // A degenerate solve can yield NaN or infinite values after the float conversion, so such
        // poses are dropped.
        if (!float.IsFinite(pose.Translation.X) || !float.IsFinite(pose.Translation.Y) || !float.IsFinite(pose.Translation.Z))
        {
            return null;
        }
        if (!float.IsFinite(pose.Rotation.X) || !float.IsFinite(pose.Rotation.Y) || !float.IsFinite(pose.Rotation.Z) || !float.IsFinite(pose.Rotation.W))
        {
            return null;
        }
        return pose;
    }

    public AbsolutePose? ComputeAbsolutePose(CameraIntrinsic intrinsics, byte[] imageBuffer, int width, int height, int channels)
    {
        IReadOnlyList<ImageFeature> imgFeatures = _featureExtractor.ExtractImageFeatures(imageBuffer, width, height, channels);
        return ComputeAbsolutePose(intrinsics, imgFeatures, default, default);
    }

    /// <summary>
    /// As an explicit interface implementation, this can only be called through IPoseEstimator.
    /// </summary>
    void IPoseEstimator.Initialize(IReadOnlyList<IWorldFeature> mappedFeatures)
    {
        _featureMatcher.Initialize(mappedFeatures);
    }
}
