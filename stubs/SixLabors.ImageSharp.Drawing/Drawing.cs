// Stand-in for SixLabors.ImageSharp.Drawing (served only under a paid licence): the polygon and the
// three fill/draw calls the camera stream makes, blending the colour into the pixels row by row.
using System.Numerics;
using SixLabors.ImageSharp.PixelFormats;
using SixLabors.ImageSharp.Processing;

namespace SixLabors.ImageSharp.Drawing
{
    public interface IPath
    {
        /// <summary>How much of the pixel centred at (x, y) the shape covers, from 0 to 1.</summary>
        float Coverage(float x, float y, float thickness);
    }

    public sealed class Polygon(PointF[] points) : IPath
    {
        /// <summary>
        /// Coverage is only ever 0 or 1, so edges get no antialiasing, unlike ImageSharp.Drawing,
        /// which antialiases by default.
        /// </summary>
        public float Coverage(float x, float y, float thickness)
            => thickness > 0 ? (DistanceToOutline(x, y) <= thickness / 2 ? 1 : 0) : (Contains(x, y) ? 1 : 0);

        private bool Contains(float x, float y)
        {
            bool inside = false;
            for (int i = 0, j = points.Length - 1; i < points.Length; j = i++)
            {
                if ((points[i].Y > y) != (points[j].Y > y) &&
                    x < (points[j].X - points[i].X) * (y - points[i].Y) / (points[j].Y - points[i].Y) + points[i].X)
                {
                    inside = !inside;
                }
            }

            return inside;
        }

        private float DistanceToOutline(float x, float y)
        {
            float best = float.MaxValue;
            var p = new Vector2(x, y);
            for (int i = 0, j = points.Length - 1; i < points.Length; j = i++)
            {
                var a = new Vector2(points[j].X, points[j].Y);
                var ab = new Vector2(points[i].X, points[i].Y) - a;
                float t = ab.LengthSquared() > 0 ? Math.Clamp(Vector2.Dot(p - a, ab) / ab.LengthSquared(), 0, 1) : 0;
                best = Math.Min(best, Vector2.Distance(p, a + t * ab));
            }

            return best;
        }
    }
}

namespace SixLabors.ImageSharp.Drawing.Processing
{
    public static class DrawingExtensions
    {
        public static IImageProcessingContext Fill(this IImageProcessingContext context, Color color)
            => Blend(context, color, (_, _) => 1);

        public static IImageProcessingContext Fill(this IImageProcessingContext context, Color color, IPath path)
            => Blend(context, color, (x, y) => path.Coverage(x + 0.5f, y + 0.5f, 0));

        public static IImageProcessingContext Draw(this IImageProcessingContext context, Color color, float thickness, IPath path)
            => Blend(context, color, (x, y) => path.Coverage(x + 0.5f, y + 0.5f, thickness));

        private static IImageProcessingContext Blend(IImageProcessingContext context, Color color, Func<int, int, float> coverage)
        {
            Vector4 source = color.ToPixel<RgbaVector>().ToVector4();
            return context.ProcessPixelRowsAsVector4((row, start) =>
            {
                for (int i = 0; i < row.Length; i++)
                {
                    float alpha = source.W * coverage(start.X + i, start.Y);
                    if (alpha > 0)
                    {
                        var blended = Vector4.Lerp(row[i], source, alpha);
                        // The destination alpha is kept as it was, unlike ImageSharp's default
                        // source-over blending, which raises the alpha of a translucent
                        // destination pixel.
                        row[i] = new Vector4(blended.X, blended.Y, blended.Z, row[i].W);
                    }
                }
            });
        }
    }
}
