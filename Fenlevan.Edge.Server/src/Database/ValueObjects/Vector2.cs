/*
 * A record holding two float components with value equality. It converts implicitly both ways with
 * System.Numerics.Vector2, and both Zero and the protected constructor give (0,0).
 */
namespace Fenlevan.Edge.Server.Database.ValueObjects;

public record Vector2
{
    public static readonly Vector2 Zero = new();
    
    public Vector2(float X, float Y)
    {
        this.X = X;
        this.Y = Y;
    }

    public float X { get; init; }
    public float Y { get; init; }

    protected Vector2() : this(0f, 0f) { }

    public static implicit operator System.Numerics.Vector2(Vector2 v) => new(v.X, v.Y);
    public static implicit operator Vector2(System.Numerics.Vector2 v) => new(v.X, v.Y);

    public void Deconstruct(out float X, out float Y)
    {
        X = this.X;
        Y = this.Y;
    }
}
