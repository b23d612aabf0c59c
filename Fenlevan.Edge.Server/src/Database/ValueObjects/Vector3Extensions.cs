/*
 * Returns a new Vector3 with the same components, or null for null input.
 */
namespace Fenlevan.Edge.Server.Database.ValueObjects;

public static class Vector3Extensions
{
    public static Vector3? Copy(this Vector3? source)
    {
        if (source is null)
            return null;

        return new Vector3(source.X, source.Y, source.Z);
    }
}
