/*
 * Holds a camera position, an orientation quaternion and a score. The array constructor takes a
 * 3-element translation and a row-major 3x3 rotation matrix, and it reduces the rotation to yaw
 * only, so pitch and roll are lost. MatrixToQuaternion performs the full conversion, but no
 * constructor here calls it. ToString reports yaw, pitch and roll in degrees through MatrixUtils.
 */
using System.Numerics;
using Fenlevan.Edge.Algorithm.Helpers;

namespace Fenlevan.Edge.Algorithm.Models;

public class AbsolutePose
{
    public Vector3 Translation { get; set; }
    public Quaternion Rotation { get; set; }
    public double Score { get; set; }

    public AbsolutePose()
    {

    }

    /// <summary>
    /// camTranslation must have at least 3 elements; the rotation passes through
    /// MatrixToQuaternionYaw.
    /// </summary>
    public AbsolutePose(double[] camTranslation, double[] rotationMatrix, double score)
        : this(new Vector3((float)camTranslation[0], (float)camTranslation[1], (float)camTranslation[2]), MatrixToQuaternionYaw(rotationMatrix), score)
    { 
    }

    public AbsolutePose(Vector3 translation, Quaternion rotation, double score)
    {
        Translation = translation;
        Rotation = rotation;
        Score = score;
    }

    public static Quaternion MatrixToQuaternionYaw(double[] m)
    {
        if (m == null || m.Length != 9)
        {
            throw new ArgumentException("Input must be a double[9] array", nameof(m));
        }
        // Compute yaw: rotation about Y axis
        // Yaw = atan2(m[2], m[0])  // using row-major indexing
        double yaw = Math.Atan2(m[2], m[0]);

        // Quaternion for yaw-only rotation:
        // q = [0, sin(yaw/2), 0, cos(yaw/2)]
        double halfYaw = yaw * 0.5;
        // For a 90° turn about Y, m[0]=0 and m[2]=1, so yaw=π/2, which gives the quaternion (0,
        // 0.7071, 0, 0.7071); the identity matrix gives (0, 0, 0, 1).
        float sinHalf = (float)Math.Sin(halfYaw);
        float cosHalf = (float)Math.Cos(halfYaw);

        return new Quaternion(
            x: 0f,
            y: sinHalf,
            z: 0f,
            w: cosHalf
        );
    }

    public static Quaternion MatrixToQuaternion(double[] m)
    {
        if (m == null || m.Length != 9)
        {
            throw new ArgumentException("Input must be a double[9] array", nameof(m));
        }
        // The branch is chosen by the largest of the trace and the diagonal entries, which keeps s
        // away from zero; for the identity, trace=3 gives s=4, qw=1 and zero for the other
        // components.
        double trace = m[0] + m[4] + m[8];
        double qw, qx, qy, qz;
        if (trace > 0.0)
        {
            double s = Math.Sqrt(trace + 1.0) * 2.0;
            qw = 0.25 * s;
            qx = (m[7] - m[5]) / s;
            qy = (m[2] - m[6]) / s;
            qz = (m[3] - m[1]) / s;
        }
        else if (m[0] > m[4] && m[0] > m[8])
        {
            // Here m[0] is the largest diagonal entry; for a 180° turn about X, the diagonal
            // (1,-1,-1) gives s=4 and qx=1.
            double s = Math.Sqrt(1.0 + m[0] - m[4] - m[8]) * 2.0;
            qw = (m[7] - m[5]) / s;
            qx = 0.25 * s;
            qy = (m[1] + m[3]) / s;
            qz = (m[2] + m[6]) / s;
        }
        else if (m[4] > m[8])
        {
            double s = Math.Sqrt(1.0 + m[4] - m[0] - m[8]) * 2.0;
            qw = (m[2] - m[6]) / s;
            qx = (m[1] + m[3]) / s;
            qy = 0.25 * s;
            qz = (m[5] + m[7]) / s;
        }
        else
        {
            double s = Math.Sqrt(1.0 + m[8] - m[0] - m[4]) * 2.0;
            qw = (m[3] - m[1]) / s;
            qx = (m[2] + m[6]) / s;
            qy = (m[5] + m[7]) / s;
            qz = 0.25 * s;
        }
        // Dividing by the norm returns a unit quaternion even when the matrix entries carry
        // rounding error.
        double norm = Math.Sqrt(qw * qw + qx * qx + qy * qy + qz * qz);
        return new Quaternion((float)(qx / norm), (float)(qy / norm), (float)(qz / norm), (float)(qw / norm));
    }

    public override string ToString()
    {
        return $"X: {Translation.X:N2} Y: {Translation.Y:N2} Z: {Translation.Z:N2} Yaw: {MatrixUtils.GetYawDegrees(Rotation):N2} Pitch: {MatrixUtils.GetPitchDegrees(Rotation):N2} Roll: {MatrixUtils.GetRollDegrees(Rotation):N2} Score: {Score}";
    }
}
