/*
 * Declares a perspective-n-point solver interface: world features and image features paired with a
 * 3×3 camera matrix and optional distortion coefficients produce a PnPSolverResult, directly or
 * through a RANSAC variant.
 */
using Fenlevan.Edge.Algorithm.Models;
using System.Collections.Generic;
using System.Numerics;

namespace Fenlevan.Edge.Algorithm.Interfaces
{
    public enum PnPFlags
    {
        ITERATIVE = 0,
        EPNP = 1,
        P3P = 2,
        DLS = 3,
        UPNP = 4,
        AP3P = 5,
        IPPE = 6,
        IPPE_SQUARE = 7,
        SQPNP = 8
    }

    public interface IPnPSolver
    {
        /// <summary>
        /// Because flags is an int, a PnPFlags value must be cast; the default 0 equals ITERATIVE.
        /// </summary>
        PnPSolverResult SolvePnP(
            IEnumerable<IWorldFeature> objectPoints,
            IEnumerable<IFeature> imagePoints,
            double[,] cameraMatrix,
            double[] distCoeffs = null,
            bool useExtrinsicGuess = false,
            int flags = 0);

        /// <summary>
        /// Also takes an optional starting pose as translation plus quaternion, and iteration,
        /// reprojection-error and confidence limits.
        /// </summary>
        PnPSolverResult SolvePnPRansac(
            IEnumerable<IWorldFeature> objectPoints,
            IEnumerable<IFeature> imagePoints,
            double[,] cameraMatrix,
            double[] distCoeffs = null,
            bool useExtrinsicGuess = false,
            Vector3? initialTranslation = null,
            Quaternion? initialRotation = null,
            int iterationsCount = 100,
            float reprojectionError = 8.0f,
            double confidence = 0.99,
            int flags = 0);
    }
}
