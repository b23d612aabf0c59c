/*
 * Estimates a camera pose from matched 3D world points and 2D image points by turning them into
 * numpy float64 arrays and calling OpenCV's solvePnP or solvePnPRansac through Python.NET. The
 * constructor fetches the numpy and cv2 module handles once, and each solve reacquires the GIL
 * through PythonManager for all of its Python work. A successful solve fills PnPSolverResult with
 * a 3-element rotation vector (axis-angle form, as OpenCV returns it) and a 3-element translation
 * vector. The RANSAC variant also records inlier indices and can seed OpenCV with an initial pose,
 * given as a quaternion and a translation.
 */
using Microsoft.Extensions.Logging;
using Fenlevan.Edge.Algorithm.Interfaces;
using Fenlevan.Edge.Algorithm.Models;
using Python.Runtime;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;

namespace Fenlevan.Edge.Algorithm.Interop.Modules
{
    public class PnPSolver : IPnPSolver
    {
        private readonly ILogger<PnPSolver> _logger;
        /// <summary>
        /// Python objects held across calls; every use of them happens inside an EnsureGIL block.
        /// </summary>
        private readonly dynamic _np;
        private readonly dynamic _cv2;
        private readonly PythonManager _manager;

        public PnPSolver(ILogger<PnPSolver> logger, PythonManager manager, PythonModuleRegistry registry)
        {
            _logger = logger;
            _manager = manager;

            // The module lookups return Python objects, so they are fetched while the GIL is held.
            using (_manager.EnsureGIL())
            {
                _np = registry.Get("numpy");
                _cv2 = registry.Get("cv2");
            }
        }

        /// <summary>
        /// Points are paired by position: the i-th world point corresponds to the i-th image point.
        /// </summary>
        public PnPSolverResult SolvePnP(IEnumerable<IWorldFeature> objectPoints, IEnumerable<IFeature> imagePoints, double[,] cameraMatrix, double[]? distCoeffs = null, bool useExtrinsicGuess = false, int flags = 0)
        {
            var result = new PnPSolverResult();
            // Count() enumerates each sequence, and the Select calls below enumerate them again,
            // so lazy inputs are evaluated more than once. Mismatched or too-short input returns
            // the freshly built result without touching Python.
            if (objectPoints.Count() != imagePoints.Count() || objectPoints.Count() < 4)
            {
                _logger.LogInformation("Need at least 4 matching points.");
                return result;
            }

            using (_manager.EnsureGIL())
            {
                // One inner array per point, in input order, so numpy builds one row per
                // correspondence.
                var objArray = objectPoints.Select(p => new[] { p.X, p.Y, p.Z }).ToArray();
                var imgArray = imagePoints.Select(p => new[] { p.X, p.Y }).ToArray();

                dynamic objNp = _np.array(objArray, dtype: _np.float64);
                dynamic imgNp = _np.array(imgArray, dtype: _np.float64);
                dynamic camNp = _np.array(cameraMatrix, dtype: _np.float64);
                // With no coefficients given, a single zero coefficient is passed.
                dynamic distNp = distCoeffs != null ? _np.array(distCoeffs, dtype: _np.float64) : _np.zeros(new int[1], dtype: _np.float64);

                // solvePnP returns: retval, rvec, tvec
                var res = _cv2.solvePnP(objNp, imgNp, camNp, distNp, useExtrinsicGuess: useExtrinsicGuess, flags: flags);

                // OpenCV returns rvec and tvec as 3×1 column arrays, which is why each element is
                // read as [i][0] below.
                bool success = (bool)res[0];
                var rvec = res[1];
                var tvec = res[2];

                // The result keeps the state it had when it was constructed, so callers should
                // check Success before reading the vectors.
                if (!success)
                {
                    _logger.LogInformation("solvePnP failed to find a solution.");
                    return result;
                }

                result.RotationVector = new double[3];
                result.TranslationVector = new double[3];

                for (int i = 0; i < 3; i++)
                {
                    result.RotationVector[i] = (double)rvec[i][0];
                    result.TranslationVector[i] = (double)tvec[i][0];
                }

                result.Success = true;
                _logger.LogDebug("solvePnP succeeded.");
            }

            return result;
        }

        /// <summary>
        /// Same conversion and validation as SolvePnP, plus an optional initial pose and RANSAC
        /// tuning parameters that are forwarded unchanged.
        /// </summary>
        public PnPSolverResult SolvePnPRansac(
            IEnumerable<IWorldFeature> objectPoints, 
            IEnumerable<IFeature> imagePoints, 
            double[,] cameraMatrix, 
            double[]? distCoeffs = null,
            bool useExtrinsicGuess = false,
            Vector3? initialTranslation = null,
            Quaternion? initialRotation = null,
            int iterationsCount = 100,
            float reprojectionError = 8.0f,
            double confidence = 0.99,
            int flags = 0)
        {
            var result = new PnPSolverResult();
            if (objectPoints.Count() != imagePoints.Count() || objectPoints.Count() < 4)
            {
                _logger.LogInformation("Need at least 4 matching points.");
                return result;
            }

            using (_manager.EnsureGIL())
            {
                var objArray = objectPoints.Select(p => new[] { p.X, p.Y, p.Z }).ToArray();
                var imgArray = imagePoints.Select(p => new[] { p.X, p.Y }).ToArray();

                dynamic objNp = _np.array(objArray, dtype: _np.float64);
                dynamic imgNp = _np.array(imgArray, dtype: _np.float64);
                dynamic camNp = _np.array(cameraMatrix, dtype: _np.float64);
                dynamic distNp = distCoeffs != null ? _np.array(distCoeffs, dtype: _np.float64) : _np.zeros(new int[1], dtype: _np.float64);

                // These stay null unless a guess is requested and the matching initial value is
                // supplied, so a guess can set only one of the two.
                dynamic rvecInit = null;
                dynamic tvecInit = null;

                if (useExtrinsicGuess)
                {
                    if (initialRotation.HasValue)
                    {
                        // Quaternion to 3×3 matrix, then Rodrigues to axis-angle, so the guess
                        // matches the rvec format OpenCV uses.
                        double[,] rMat = QuaternionToMatrix(initialRotation.Value);
                        dynamic rMatNp = _np.array(rMat, dtype: _np.float64);
                        dynamic rvecOut = _cv2.Rodrigues(rMatNp);
                        rvecInit = rvecOut[0]; // tuple (rvec, jacobian)
                    }

                    if (initialTranslation.HasValue)
                    {
                        // Built as a 3×1 column to match the shape of the tvec OpenCV returns.
                        double[,] tArr = { { initialTranslation.Value.X }, { initialTranslation.Value.Y }, { initialTranslation.Value.Z } };
                        tvecInit = _np.array(tArr, dtype: _np.float64);
                    }
                }

                // solvePnPRansac returns retval, rvec, tvec, inliers
                var res = _cv2.solvePnPRansac(
                    objNp, imgNp, camNp, distNp,
                    rvec: rvecInit,
                    tvec: tvecInit,
                    useExtrinsicGuess: useExtrinsicGuess,
                    iterationsCount: iterationsCount,
                    reprojectionError: reprojectionError,
                    confidence: confidence,
                    flags: flags);

                bool success = (bool)res[0];
                var rvec = res[1];
                var tvec = res[2];
                // Indices into the input point order for the correspondences RANSAC accepted.
                var inliers = res[3];

                // Reject results without inliers
                if (!success || inliers.size == 0)
                {
                    return result;
                }

                result.RotationVector = new double[3];
                result.TranslationVector = new double[3];

                for (int i = 0; i < 3; i++)
                {
                    result.RotationVector[i] = (double)rvec[i][0];
                    result.TranslationVector[i] = (double)tvec[i][0];
                }

                // shape[0] is the number of inlier rows. For example, inliers [[0],[2],[5]] adds
                // 0, 2 and 5 to result.Inliers.
                int numInliers = (int)inliers.shape[0];
                for (int i = 0; i < numInliers; i++)
                {
                    result.Inliers.Add((int)inliers[i][0]);
                }

                result.Success = true;
            }

            return result;
        }

        /// <summary>
        /// Normalizes first, so a quaternion of any nonzero length yields a rotation matrix. The
        /// products are computed in float and then widened to double. Identity (0,0,0,1) makes
        /// every product zero, which gives the identity matrix.
        /// </summary>
        private static double[,] QuaternionToMatrix(Quaternion q)
        {
            q = Quaternion.Normalize(q);
            double xx = q.X * q.X;
            double yy = q.Y * q.Y;
            double zz = q.Z * q.Z;
            double xy = q.X * q.Y;
            double xz = q.X * q.Z;
            double yz = q.Y * q.Z;
            double wx = q.W * q.X;
            double wy = q.W * q.Y;
            double wz = q.W * q.Z;

            return new double[,]
            {
                { 1.0 - 2.0 * (yy + zz), 2.0 * (xy - wz),         2.0 * (xz + wy) },
                { 2.0 * (xy + wz),       1.0 - 2.0 * (xx + zz),   2.0 * (yz - wx) },
                { 2.0 * (xz - wy),       2.0 * (yz + wx),         1.0 - 2.0 * (xx + yy) }
            };
        }
    }
}
