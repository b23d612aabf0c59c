using System.Numerics;

namespace Fenlevan.Edge.Server.Spatial;

/// <summary>
/// Provides methods for adjusting position data based on predefined coordinate transformations.
/// </summary>
internal static class PositionCalculator
{
    /// <summary>
    /// Adjusts a list of positions by converting them according to a precalculated transformation based on unlocalized and localized positions.
    /// </summary>
    /// <param name="positions">The collection of positions to adjust.</param>
    /// <param name="unlocalized">The unlocalized reference position used to compute the transformation.</param>
    /// <param name="localized">The localized reference position used to compute the transformation.</param>
    /// <returns>A collection of positions adjusted by the computed transformation.</returns>
    public static List<Position> AdjustPositions(List<Position> positions, Position unlocalized, Position localized)
    {
        // The rotation that turns the unlocalized reference orientation into the localized one. If
        // both are equal, r is the identity and every position is only moved by the translation.
        var r = Quaternion.Multiply(localized.Rotation, Quaternion.Inverse(unlocalized.Rotation));

        var rotatedOrigin = Vector3.Transform(unlocalized.Translation, r);
        // Moves the unlocalized reference translation onto the localized one: t + r·U = L, so
        // positions rotate about that point, not about the origin, and move with it.
        var t = localized.Translation - rotatedOrigin;

        var correctedPositions = new List<Position>(positions.Count);
        foreach (var pos in positions)
        {
            // Orientations are pre-multiplied by r, so the same correction applies to every
            // position whatever its own rotation.
            var R2 = r * pos.Rotation;
            var p_rot = Vector3.Transform(pos.Translation, r);
            var T2 = p_rot + t;

            // The coordinate system label is carried over as is. An empty input list gives an
            // empty result.
            correctedPositions.Add(new Position(pos.CoordinateSystem, T2, R2));
        }

        return correctedPositions;
    }
}
