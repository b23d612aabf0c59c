using Microsoft.Extensions.Logging;
using Fenlevan.Edge.Algorithm.Interfaces;
using Fenlevan.Edge.Algorithm.Models;
using Python.Runtime;

namespace Fenlevan.Edge.Algorithm.Interop.Modules;

/// <summary>
/// Projects 3D object points into 2D image space using OpenCV's projectPoints.
/// </summary>
public class PointProjector : IPointProjector
{
  private readonly ILogger<PointProjector> _logger;

  private readonly dynamic _np;
  private readonly dynamic _cv2;
  private readonly PythonManager _manager;

  public PointProjector(
    ILogger<PointProjector> logger,
    PythonManager manager,
    PythonModuleRegistry registry)
  {
    _logger = logger;
    _manager = manager;

    // Fetching Python module objects requires holding the GIL.
    using (_manager.EnsureGIL())
    {
      _np = registry.Get("numpy");
      _cv2 = registry.Get("cv2");
    }
  }

  /// <summary>
  /// Projects 3D object points to 2D image points and returns projection data along with the Jacobian.
  /// </summary>
  /// <param name="objectPoints">3D points in object space [[x, y, z], ...]</param>
  /// <param name="rvec">Rotation vector</param>
  /// <param name="tvec">Translation vector</param>
  /// <param name="cameraMatrix">3×3 camera intrinsic matrix</param>
  /// <param name="distCoeffs">Distortion coefficients (optional)</param>
  /// <returns>A result where:
  /// - Success: true if the projection succeeded,
  /// - ImagePoints: projected 2D points [(x, y), ...],
  /// - Jacobian: matrix of partial derivatives of the image points with respect to rotation, translation, focal lengths, principal point and distortion parameters, or null if it could not be read.
  /// </returns>
  public PointProjectionResult ProjectPoints(IEnumerable<IWorldFeature> objectPoints, double[] rvec, double[] tvec, double[,] cameraMatrix, double[]? distCoeffs = null)
  {
    var result = new PointProjectionResult();
    // Empty or null input returns a result with Success false and no points, without touching
    // Python.
    if (objectPoints == null || !objectPoints.Any())
    {
      _logger.LogInformation($"No object points provided.");
      return result;
    }

    using (_manager.EnsureGIL())
    {
      // Feature coordinates are single precision here and are widened to float64 below, so
      // projectPoints gets one consistent dtype.
      var objPts = objectPoints
        .Select(p => new float[] { p.X, p.Y, p.Z })
        .ToArray();

      dynamic objectPointsNp = _np.array(objPts, dtype: _np.float64);
      // reshape(3, 1) throws unless rvec and tvec have exactly three elements each.
      dynamic rvecNp = _np.array(rvec, dtype: _np.float64).reshape(3, 1);
      dynamic tvecNp = _np.array(tvec, dtype: _np.float64).reshape(3, 1);
      dynamic camera = _np.array(cameraMatrix, dtype: _np.float64);
      dynamic distNp = distCoeffs != null
          ? _np.array(distCoeffs, dtype: _np.float64)
          : _np.zeros(new[] { 0 }, dtype: _np.float64);

      var projected = _cv2.projectPoints(objectPointsNp, rvecNp, tvecNp, camera, distNp);

      dynamic imagePts = projected[0];      // [N, 1, 2]
      dynamic jacobian = projected[1];

      // One projected point is returned per input feature, in input order; the sequence is
      // enumerated again here.
      int numPoints = objectPoints.Count();
      for (int i = 0; i < numPoints; i++)
      {
        double x = (double)imagePts[i][0][0];
        double y = (double)imagePts[i][0][1];
        result.ImagePoints.Add((x, y));
      }

      // The first dimension holds 2N rows, an x and a y row for each point, so 4 points give 8
      // rows. Any failure while reading it leaves Jacobian null, yet Success is still set.
      try
      {
        var jacobianShape = jacobian.shape;
        int rows = (int)jacobianShape[0];
        int cols = (int)jacobianShape[1];

        double[,] jacobians = new double[rows, cols];
        for (int row = 0; row < rows; row++)
        {
          for (int col = 0; col < cols; col++)
          {
            jacobians[row, col] = (double)jacobian[row][col];
          }
        }
        result.Jacobian = jacobians;
      }
      catch
      {
        result.Jacobian = null;
      }
      result.Success = true;
    }

    return result;
  }
}
