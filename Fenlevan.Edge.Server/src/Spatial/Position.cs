/*
 * Represents a pose, a translation plus a rotation quaternion with a confidence, tagged with the
 * coordinate system it is expressed in, and converts poses between three right-handed conventions.
 * Every conversion goes through Z-up as a pivot: ConvertToCoordinateSystem first maps the source
 * into Z-up with one helper, then maps Z-up into the target with another. Each convention
 * therefore needs only a to-Z-up and a from-Z-up pair. The converting constructor skips all of
 * this when source and target match.
 */
using System.Numerics;
using Fenlevan.Edge.Algorithm.Helpers;

namespace Fenlevan.Edge.Server.Spatial;

public class Position
{
    public CoordinateSystem CoordinateSystem { get; }
    public Vector3 Translation { get; }
    public Quaternion Rotation { get; }
    /// <summary>
    /// Stays 0 when built with the three-argument constructor or with the converting constructor,
    /// which does not copy it from the source.
    /// </summary>
    public float Confidence { get; }

    public Position(CoordinateSystem coordinateSystem, Vector3 translation, Quaternion rotation, float confidence)
    {
        this.CoordinateSystem = coordinateSystem;
        Translation = translation;
        Rotation = rotation;
        Confidence = confidence;
    }

    public Position(CoordinateSystem coordinateSystem, Vector3 translation, Quaternion rotation) : this(
        coordinateSystem, translation, rotation, 0f)
    {
    }

    public Position(Position source, CoordinateSystem targetCoordinateSystem)
    {
        CoordinateSystem = targetCoordinateSystem;
        // Returning early means an identity conversion copies the values exactly instead of
        // passing them through two axis swaps.
        if (source.CoordinateSystem == targetCoordinateSystem)
        {
            Translation = source.Translation;
            Rotation = source.Rotation;
            return;
        }

        var (t, r) = ConvertToCoordinateSystem(source.Translation, source.Rotation, source.CoordinateSystem, targetCoordinateSystem);

        Translation = t;
        Rotation = r;
    }

    /// <summary>
    /// For example, Y-up to Y-down turns (1, 2, 3) into (1, -3, 2) in Z-up, then into (1, -2, -3),
    /// which negates Y and Z. A source or target system not listed throws NotSupportedException.
    /// </summary>
    public static (Vector3 translation, Quaternion rotation) ConvertToCoordinateSystem(Vector3 translation,
        Quaternion rotation,
        CoordinateSystem sourceSystem, CoordinateSystem targetSystem)
    {
        (Vector3 translation, Quaternion rotation) result = sourceSystem switch
        {
            CoordinateSystem.RightHandedZUp => (translation, rotation),
            CoordinateSystem.RightHandedYDown => ConvertRightHandedYDownToRightHandedZUp(translation, rotation),
            CoordinateSystem.RightHandedYUp => ConvertRightHandedYUpToRightHandedZUp(translation, rotation),
            _ => throw new NotSupportedException($"Conversion from {sourceSystem} is not supported")
        };

        var (internalZUpTranslation, internalZUpRotation) = result;

        result = targetSystem switch
        {
            CoordinateSystem.RightHandedYDown => ConvertRightHandedZUpToRightHandedYDown(internalZUpTranslation,
                internalZUpRotation),
            CoordinateSystem.RightHandedYUp => ConvertRightHandedZUpToRightHandedYUp(internalZUpTranslation,
                internalZUpRotation),
            CoordinateSystem.RightHandedZUp => (internalZUpTranslation, internalZUpRotation),
            _ => throw new NotSupportedException($"Conversion from {sourceSystem} is not supported")
        };

        return result;
    }

    /// <summary>
    /// Maps (x, y, z) to (x, z, -y), a proper rotation of the axes about X. The quaternion's X, Y
    /// and Z parts move the same way and W is kept, because a quaternion's vector part transforms
    /// like a position under such a change of basis.
    /// </summary>
    private static (Vector3 translation, Quaternion rotation) ConvertRightHandedYDownToRightHandedZUp(
        Vector3 translation, Quaternion rotation)
    {
        var convertedTranslation = new Vector3(
            translation.X,
            translation.Z,
            -translation.Y);

        var convertedRotation = new Quaternion(
            rotation.X,
            rotation.Z,
            -rotation.Y,
            rotation.W);
        return (convertedTranslation, convertedRotation);
    }

    /// <summary>
    /// Inverse of the Y-down to Z-up helper: (1, 3, -2) maps back to (1, 2, 3).
    /// </summary>
    private static (Vector3 translation, Quaternion rotation) ConvertRightHandedZUpToRightHandedYDown(
        Vector3 translation, Quaternion rotation)
    {
        var convertedTranslation = new Vector3(
            translation.X,
            -translation.Z,
            translation.Y);

        var convertedRotation = new Quaternion(
            rotation.X,
            -rotation.Z,
            rotation.Y,
            rotation.W);

        return (convertedTranslation, convertedRotation);
    }

    /// <summary>
    /// Uses the same axis mapping as the Z-up to Y-down helper, (x, y, z) to (x, -z, y).
    /// </summary>
    private static (Vector3 translation, Quaternion rotation) ConvertRightHandedYUpToRightHandedZUp(
        Vector3 translation, Quaternion rotation)
    {
        var convertedTranslation = new Vector3(
            translation.X,
            -translation.Z,
            translation.Y);

        var convertedRotation = new Quaternion(
            rotation.X,
            -rotation.Z,
            rotation.Y,
            rotation.W);
        return (convertedTranslation, convertedRotation);
    }

    /// <summary>
    /// Inverse of the Y-up to Z-up helper, with the same mapping as Y-down to Z-up.
    /// </summary>
    private static (Vector3 translation, Quaternion rotation) ConvertRightHandedZUpToRightHandedYUp(
        Vector3 translation, Quaternion rotation)
    {
        var convertedTranslation = new Vector3(
            translation.X,
            translation.Z,
            -translation.Y);

        var convertedRotation = new Quaternion(
            rotation.X,
            rotation.Z,
            -rotation.Y,
            rotation.W);

        return (convertedTranslation, convertedRotation);
    }

    /// <summary>
    /// Prints the translation components and the rotation as yaw, pitch and roll in degrees, as
    /// computed by MatrixUtils.
    /// </summary>
    public override string ToString()
    {
        return
            $"X: {Translation.X} Y: {Translation.Y} Z: {Translation.Z} Yaw: {MatrixUtils.GetYawDegrees(Rotation)} " +
            $"Pitch: {MatrixUtils.GetPitchDegrees(Rotation)}, Roll: {MatrixUtils.GetRollDegrees(Rotation)}";
    }
}
