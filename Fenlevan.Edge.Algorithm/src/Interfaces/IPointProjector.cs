using Microsoft.Extensions.Logging;
using Fenlevan.Edge.Algorithm.Models;
using System.Collections.Generic;

namespace Fenlevan.Edge.Algorithm.Interfaces
{
    /// <summary>
    /// Projects world features into pixel coordinates.
    /// </summary>
    public interface IPointProjector
    {
        /// <summary>
        /// Projects world points onto an image plane given camera pose and intrinsics.
        /// </summary>
        /// <param name="objectPoints">World points to project.</param>
        /// <param name="rvec">Rotation vector (3x1).</param>
        /// <param name="tvec">Translation vector (3x1).</param>
        /// <param name="cameraMatrix">Camera intrinsic matrix (3x3).</param>
        /// <param name="distCoeffs">Distortion coefficients (optional).</param>
        /// <returns>Points with corresponding image features.</returns>
        PointProjectionResult ProjectPoints(
            IEnumerable<IWorldFeature> objectPoints,
            double[] rvec,
            double[] tvec,
            double[,] cameraMatrix,
            double[] distCoeffs = null);
    }
}
