/*
 * Declares a pose estimator that is loaded with mapped world features and then yields an
 * AbsolutePose from a raw image buffer or from extracted image features.
 */
using System.Collections.Generic;
using System.Numerics;
using Fenlevan.Edge.Algorithm.Models.PoseOptimization;
using Fenlevan.Edge.Algorithm.Models;

namespace Fenlevan.Edge.Algorithm.Localize
{
    public interface IPoseEstimator
    {
        void Initialize(IReadOnlyList<IWorldFeature> mappedFeatures);

        AbsolutePose ComputeAbsolutePose(CameraIntrinsic intrinsics,
            byte[] imageBuffer, int width, int height, int channels);

        /// <summary>
        /// The current translation and rotation are optional and default to null.
        /// </summary>
        AbsolutePose ComputeAbsolutePose(
            CameraIntrinsic intrinsics, IReadOnlyList<ImageFeature> imageFeatures,
            Vector3? currentTranslation = null, Quaternion? currentRotation = null);
    }
}
