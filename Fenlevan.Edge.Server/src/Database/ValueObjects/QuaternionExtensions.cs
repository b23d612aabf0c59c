/*
 * Returns a new Quaternion with the same components, or null for null input.
 */
namespace Fenlevan.Edge.Server.Database.ValueObjects;

public static class QuaternionExtensions
{
    public static Quaternion? Copy(this Quaternion? source)
    {
        if (source is null)
            return null;

        return new Quaternion(source.X, source.Y, source.Z, source.W);
    }
}
