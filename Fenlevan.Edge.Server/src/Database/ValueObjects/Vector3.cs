/*
 * A record holding three float components with value equality. It converts implicitly both ways
 * with System.Numerics.Vector3, and its Deconstruct allows var (x, y, z) = v.
 */
namespace Fenlevan.Edge.Server.Database.ValueObjects;

public record Vector3
{
    /// <summary>
    /// Built with the protected constructor, so Zero is (0,0,0).
    /// </summary>
    public static readonly Vector3 Zero = new();
    
    public Vector3(float X, float Y, float Z)
    {
        this.X = X;
        this.Y = Y;
        this.Z = Z;
    }

    public float X { get; init; }
    public float Y { get; init; }
    public float Z { get; init; }

    protected Vector3() : this(0f, 0f, 0f) { }

    public static implicit operator System.Numerics.Vector3(Vector3 vector) => new (vector.X, vector.Y, vector.Z);
    public static implicit operator Vector3(System.Numerics.Vector3 vector) => new (vector.X, vector.Y, vector.Z);

    public void Deconstruct(out float X, out float Y, out float Z)
    {
        X = this.X;
        Y = this.Y;
        Z = this.Z;
    }
}
