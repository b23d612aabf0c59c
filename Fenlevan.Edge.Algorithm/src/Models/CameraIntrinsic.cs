/*
 * Stores pinhole camera intrinsics: focal lengths, principal point, distortion coefficients, image
 * size and two scale factors, all fixed at construction.
 */
namespace Fenlevan.Edge.Algorithm.Models;

public class CameraIntrinsic
{
    private float _fx = 0.0f;
    private float _fy = 0.0f;
    private float _cx = 0.0f;
    private float _cy = 0.0f;
    private double[] _distortionFactor = [];
    private int _width = 0;
    private int _height = 0;
    private float _hScale;
    private float _wScale;

    public CameraIntrinsic(float fx, float fy, float cx, float cy, double[] distortionFactor, int width, int height, float hScale, float wScale)
    {
        _fx = fx;
        _fy = fy;
        _cx = cx;
        _cy = cy;
        _distortionFactor = distortionFactor;
        _width = width;
        _height = height;
        _hScale = hScale;
        _wScale = wScale;
    }

    public int ImageWidth => _width;
    public int ImageHeight => _height;
    public float HeightScale => _hScale;
    public float WidthScale => _wScale;
    public float Fx => _fx;
    public float Fy => _fy;
    public float Cx => _cx;
    public float Cy => _cy;
    public double[] DistortionFactor => _distortionFactor;
    /// <summary>
    /// Each read builds a new 3x3 matrix, so a caller that changes it affects no other caller.
    /// </summary>
    public double[,] K => ComputeCameraMatrix();
    private double[,] ComputeCameraMatrix()
    {
        return new double[,]{
            { Fx, 0.0f, Cx},
            { 0.0f, Fy, Cy},
            { 0.0f, 0.0f, 1.0f}
        };
    }

    public override string ToString()
    {
        return $"FX: {Fx} FY: {Fy} CX: {Cx} CY: {Cy}";
    }

    /// <summary>
    /// All fields are zero; a zero Fx or Fy makes the divisions in
    /// PoseNode.BackProjectToWorldFeature produce non-finite coordinates.
    /// </summary>
    public static readonly CameraIntrinsic Empty = new CameraIntrinsic(0.0f, 0.0f, 0.0f, 0.0f, Array.Empty<double>(), 0, 0, 0.0f, 0.0f);
}
