// Stand-in device for the stereo camera SDK `sl`: the simulated world all stand-in cameras share, and its settings.
// A room 16 x 12 x 5 m with procedurally textured walls, floor and ceiling, two persons standing in it, and a vehicle
// driving a circle of 3 m radius (with stops) that carries the cameras and two fork tines in front of it, on which,
// now and then, a load rests.
// Scene coordinates: metres, right-handed, x right, y down, z forward; floor at y = 0, yaw about +y.
// Settings (environment):
//   SL_STANDIN_CAMERAS      serial:MODEL:back|front,...  (default 40000001:ZED_X:back,40000002:ZED_X:front)
//                           back = rear camera 2.0 m up facing backwards, front = camera 1.2 m up facing forwards
//   SL_STANDIN_SPEED        vehicle speed in m/s while driving (default 1)
//   SL_STANDIN_MOVE/STOP    seconds driving, then seconds standing, repeated (default 40 / 20)
//   SL_STANDIN_LOAD_PERIOD  seconds; the load is on the vehicle for the first half of each period (default 0: never)
//   SL_STANDIN_MAX_FPS      frame rate cap of every camera (default 5)
using System.Diagnostics;
using System.Globalization;
using System.Numerics;

namespace sl;

internal record Rig(uint Serial, MODEL Model, float Yaw, Vector3 Offset);

/// <summary>Vehicle state at one instant: position on the floor, heading, speed (m/s), load on board.</summary>
internal readonly record struct World(Vector3 Position, float Yaw, float Speed, bool Load)
{
    public Quaternion Rotation => Quaternion.CreateFromYawPitchRoll(Yaw, 0, 0);
}

internal static class Scene
{
    private const float MinX = -8, MaxX = 8, MinZ = -6, MaxZ = 6, Ceiling = -5;
    public const float Radius = 3, PersonRadius = 0.25f, PersonHeight = 1.75f;
    public static readonly Vector3[] Persons = [new(-2, 0, 5), new(6, 0, -2)];
    private static readonly Vector3 LoadMin = new(-0.6f, -1.45f, 1.6f), LoadMax = new(0.6f, -0.15f, 2.8f);
    /// <summary>The fork tines, 12 cm wide and 5 cm thick, their tops level with the load's bottom, 0.15 m above the floor.</summary>
    private static readonly (Vector3 Min, Vector3 Max)[] Tines = [(new(-0.37f, -0.15f, 1.3f), new(-0.25f, -0.1f, 2.8f)), (new(0.25f, -0.15f, 1.3f), new(0.37f, -0.1f, 2.8f))];

    private static readonly Stopwatch Clock = Stopwatch.StartNew();
    private static readonly long EpochNs = (DateTime.UtcNow - DateTime.UnixEpoch).Ticks * 100;
    public static double Now => Clock.Elapsed.TotalSeconds;
    public static ulong TimestampNs(double t) => (ulong)(EpochNs + (long)(t * 1e9));

    private static float Env(string name, float fallback) =>
        float.TryParse(Environment.GetEnvironmentVariable(name), NumberStyles.Float, CultureInfo.InvariantCulture, out var v) ? v : fallback;
    private static readonly float Speed = Env("SL_STANDIN_SPEED", 1), Move = Env("SL_STANDIN_MOVE", 40), Stop = Env("SL_STANDIN_STOP", 20),
        LoadPeriod = Env("SL_STANDIN_LOAD_PERIOD", 0);
    public static readonly float MaxFps = Env("SL_STANDIN_MAX_FPS", 5);

    public static readonly Rig[] Rigs = (Environment.GetEnvironmentVariable("SL_STANDIN_CAMERAS") ?? "40000001:ZED_X:back,40000002:ZED_X:front")
        .Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries).Select(e => e.Split(':'))
        .Select(p => new Rig(uint.Parse(p[0]), p.Length > 1 ? Enum.Parse<MODEL>(p[1]) : MODEL.ZED_X, p.Length > 2 && p[2] == "back" ? MathF.PI : 0,
            p.Length > 2 && p[2] == "back" ? new Vector3(0, -2f, -0.8f) : new Vector3(0, -1.2f, 1f))).ToArray();

    /// <summary>The vehicle drives the circle around the room centre clockwise seen from above, starting at (-3, 0, 0) heading +z.</summary>
    public static World At(double t)
    {
        double cycle = Move + Stop, n = Math.Floor(t / cycle), r = t - n * cycle;
        var angle = (float)(Speed * (n * Move + Math.Min(r, Move)) / Radius % (2 * Math.PI));
        return new World(new Vector3(-Radius * MathF.Cos(angle), 0, Radius * MathF.Sin(angle)), angle, r < Move ? Speed : 0,
            LoadPeriod > 0 && t % LoadPeriod < LoadPeriod / 2);
    }

    public static (Vector3 Position, Quaternion Rotation) CameraPose(Rig rig, World w) =>
        (w.Position + Vector3.Transform(rig.Offset, w.Rotation), Quaternion.CreateFromYawPitchRoll(w.Yaw + rig.Yaw, 0, 0));

    /// <summary>Distance along d (per unit of d) to the first surface hit from o, and its colour as BGRA.</summary>
    public static float Trace(Vector3 o, Vector3 d, in World w, out uint bgra)
    {
        float tx = d.X > 0 ? (MaxX - o.X) / d.X : d.X < 0 ? (MinX - o.X) / d.X : float.MaxValue;
        float ty = d.Y > 0 ? -o.Y / d.Y : d.Y < 0 ? (Ceiling - o.Y) / d.Y : float.MaxValue;
        float tz = d.Z > 0 ? (MaxZ - o.Z) / d.Z : d.Z < 0 ? (MinZ - o.Z) / d.Z : float.MaxValue;
        float t = MathF.Min(tx, MathF.Min(ty, tz));
        var p = o + t * d;
        if (t == ty) bgra = d.Y > 0 ? Floor(p.X, p.Z) : Surface(new(220, 220, 215), p.X, p.Z, 1);
        else if (t == tx) bgra = d.X > 0 ? Wall(new(120, 170, 120), p.Z, p.Y, 2) : Wall(new(180, 110, 100), p.Z, p.Y, 3);
        else bgra = d.Z > 0 ? Wall(new(110, 140, 190), p.X, p.Y, 4) : Wall(new(200, 180, 120), p.X, p.Y, 5);

        foreach (var c in Persons)
        {
            float ox = o.X - c.X, oz = o.Z - c.Z, a = d.X * d.X + d.Z * d.Z, b = ox * d.X + oz * d.Z;
            float disc = b * b - a * (ox * ox + oz * oz - PersonRadius * PersonRadius);
            if (a < 1e-12f || disc < 0) continue;
            float th = (-b - MathF.Sqrt(disc)) / a, y = o.Y + th * d.Y;
            if (th > 0 && th < t && y >= -PersonHeight && y <= 0)
            {
                t = th;
                var shade = 0.65f + 0.35f * MathF.Max(0, (0.6f * (ox + th * d.X) + 0.8f * (oz + th * d.Z)) / PersonRadius);
                bgra = Pack(shade * (y < -1.5f ? new Vector3(210, 170, 140) : y < -0.85f ? (y > -1.15f && y < -1.08f ? new Vector3(225, 225, 225) : new Vector3(245, 200, 40)) : new Vector3(40, 50, 85)));
            }
            float tc = d.Y < 0 ? (-PersonHeight - o.Y) / d.Y : -1, cx = ox + tc * d.X, cz = oz + tc * d.Z;
            if (tc > 0 && tc < t && cx * cx + cz * cz <= PersonRadius * PersonRadius) { t = tc; bgra = Pack(new(90, 60, 40)); }
        }

        // The tines, and the load while on board, in the vehicle's coordinates.
        var inv = Quaternion.Inverse(w.Rotation);
        var lo = Vector3.Transform(o - w.Position, inv);
        var ld = Vector3.Transform(d, inv);
        foreach (var (min, max) in Tines) Box(lo, ld, min, max, new(110, 110, 115), 9, ref t, ref bgra);
        if (w.Load) Box(lo, ld, LoadMin, LoadMax, new(190, 150, 100), 6, ref t, ref bgra);
        return t;
    }

    /// <summary>A box hit from o along d (vehicle coordinates) nearer than t: t becomes its distance, bgra the colour of its face.</summary>
    private static void Box(Vector3 o, Vector3 d, Vector3 min, Vector3 max, Vector3 rgb, int id, ref float t, ref uint bgra)
    {
        Vector3 t1 = (min - o) / d, t2 = (max - o) / d, tn = Vector3.Min(t1, t2), tf = Vector3.Max(t1, t2);
        float near = MathF.Max(tn.X, MathF.Max(tn.Y, tn.Z)), far = MathF.Min(tf.X, MathF.Min(tf.Y, tf.Z));
        if (near > far || near <= 0 || near >= t) return;
        t = near;
        var q = o + near * d;
        bgra = near == tn.Y ? Surface(rgb, q.X, q.Z, id) : near == tn.X ? Surface(0.8f * rgb, q.Z, q.Y, id + 1) : Surface(0.9f * rgb, q.X, q.Y, id + 2);
    }

    private static uint Floor(float u, float v) =>
        u - MathF.Floor(u) < 0.02f || v - MathF.Floor(v) < 0.02f ? Pack(new(60, 60, 60)) : Surface(new(150, 150, 145), u, v, 0);

    private static uint Wall(Vector3 rgb, float u, float y, int id) => y > -0.15f ? Pack(new(50, 45, 40)) : Surface(rgb, u, y, id);

    /// <summary>Fixed texture: 0.5 m tiles and 0.125 m cells of hashed brightness, keyed by surface.</summary>
    private static uint Surface(Vector3 rgb, float u, float v, int id) =>
        Pack(rgb * (0.45f + 0.4f * Hash((int)MathF.Floor(u * 2), (int)MathF.Floor(v * 2), id) + 0.15f * Hash((int)MathF.Floor(u * 8), (int)MathF.Floor(v * 8), id + 16)));

    private static float Hash(int a, int b, int c)
    {
        var h = (uint)(a * 73856093 ^ b * 19349663 ^ c * 83492791);
        h ^= h >> 13; h *= 0x5bd1e995; h ^= h >> 15;
        return (h & 1023) / 1023f;
    }

    private static uint Pack(Vector3 rgb)
    {
        var c = Vector3.Clamp(rgb, Vector3.Zero, new Vector3(255));
        return (uint)c.Z | (uint)c.Y << 8 | (uint)c.X << 16 | 0xFF000000;
    }
}
