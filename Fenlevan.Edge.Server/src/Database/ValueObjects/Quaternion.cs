/*
 * A record storing a quaternion's four float components, with value equality. It converts
 * implicitly both ways with System.Numerics.Quaternion.
 */
namespace Fenlevan.Edge.Server.Database.ValueObjects;

public record Quaternion
{
    /// <summary>
    /// Despite its name, Zero is the identity rotation (0,0,0,1), because it is built with the
    /// protected constructor.
    /// </summary>
    public static readonly Quaternion Zero = new();
    
    public Quaternion(float X, float Y, float Z, float W)
    {
        this.X = X;
        this.Y = Y;
        this.Z = Z;
        this.W = W;
    }

    public float X { get; init; }
    public float Y { get; init; }
    public float Z { get; init; }
    public float W { get; init; }
    
    protected Quaternion() : this(0f, 0f, 0f, 1f) { }
    
    public static implicit operator System.Numerics.Quaternion(Quaternion quaternion) => new(quaternion.X, quaternion.Y, quaternion.Z, quaternion.W);
    public static implicit operator Quaternion(System.Numerics.Quaternion quaternion) => new(quaternion.X, quaternion.Y, quaternion.Z, quaternion.W);

    /// <summary>
    /// Allows var (x, y, z, w) = q.
    /// </summary>
    public void Deconstruct(out float X, out float Y, out float Z, out float W)
    {
        X = this.X;
        Y = this.Y;
        Z = this.Z;
        W = this.W;
    }
}
