using System.Numerics;

namespace Fenlevan.Edge.Algorithm.Helpers;

/// <summary>
/// Rotation helpers. Matrices are row-major double[9]; angles follow Quaternion.CreateFromYawPitchRoll
/// (yaw about Y, pitch about X, roll about Z).
/// </summary>
public static class MatrixUtils
{
    /// <summary>
    /// Axis-angle vector to rotation matrix, as cv2.Rodrigues.
    /// </summary>
    public static double[] Rodrigues(double[] rvec)
    {
        double theta = Math.Sqrt(rvec[0] * rvec[0] + rvec[1] * rvec[1] + rvec[2] * rvec[2]);
        if (theta < 1e-12) return [1, 0, 0, 0, 1, 0, 0, 0, 1];
        double kx = rvec[0] / theta, ky = rvec[1] / theta, kz = rvec[2] / theta;
        double c = Math.Cos(theta), s = Math.Sin(theta), v = 1 - c;
        return
        [
            c + v * kx * kx, v * kx * ky - s * kz, v * kx * kz + s * ky,
            v * ky * kx + s * kz, c + v * ky * ky, v * ky * kz - s * kx,
            v * kz * kx - s * ky, v * kz * ky + s * kx, c + v * kz * kz
        ];
    }

    /// <summary>
    /// Camera centre in world from the world-to-camera pose: C = -Rᵀ·t.
    /// </summary>
    public static double[] GetCameraPositionWorld(double[] R, double[] tvec)
    {
        var c = new double[3];
        for (int i = 0; i < 3; i++)
            c[i] = -(R[i] * tvec[0] + R[3 + i] * tvec[1] + R[6 + i] * tvec[2]);
        return c;
    }

    public static double[] Transpose3x3Matrix(double[] m) => [m[0], m[3], m[6], m[1], m[4], m[7], m[2], m[5], m[8]];

    public static float GetYawDegrees(Quaternion q) => ToDegrees(q.GetYawRadians());

    /// <summary>
    /// Rotation about Y, the yaw axis of Quaternion.CreateFromYawPitchRoll.
    /// </summary>
    public static float GetYawRadians(this Quaternion q)
    {
        q = Quaternion.Normalize(q);
        return (float)Math.Atan2(2 * (q.W * q.Y + q.X * q.Z), 1 - 2 * (q.X * q.X + q.Y * q.Y));
    }

    public static float GetPitchDegrees(Quaternion q)
    {
        q = Quaternion.Normalize(q);
        return ToDegrees(Math.Asin(Math.Clamp(2 * (q.W * q.X - q.Y * q.Z), -1.0, 1.0)));
    }

    public static float GetRollDegrees(Quaternion q)
    {
        q = Quaternion.Normalize(q);
        return ToDegrees(Math.Atan2(2 * (q.W * q.Z + q.X * q.Y), 1 - 2 * (q.X * q.X + q.Z * q.Z)));
    }

    private static float ToDegrees(double radians) => (float)(radians * 180.0 / Math.PI);
}
