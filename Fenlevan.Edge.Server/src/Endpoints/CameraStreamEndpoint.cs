/*
 * Streams one camera's left-image frames to an HTTP client as MJPEG, with shaded polygons drawn
 * over detected people. Each request gets its own bounded channel, and its writer is subscribed to
 * the CameraPool. The handler reads frame contexts one at a time, copies their BGRA bytes into a
 * reused image, draws the overlays, flips the image in backward mode and encodes it as JPEG
 * straight into the response body. Cancelling the request completes the channel, which ends the
 * read loop and disposes the subscription.
 */
using System.Runtime.InteropServices;
using System.Threading.Channels;
using Microsoft.Extensions.Primitives;
using Fenlevan.Edge.Server.Helpers;
using Fenlevan.Edge.Server.Hardware;
using Fenlevan.Edge.Server.Hardware.Models;
using SixLabors.Fonts;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.Advanced;
using SixLabors.ImageSharp.Drawing.Processing;
using SixLabors.ImageSharp.Memory;
using SixLabors.ImageSharp.PixelFormats;
using SixLabors.ImageSharp.Processing;

namespace Fenlevan.Edge.Server.Endpoints;

public static class CameraStreamEndpoint
{
    /// <summary>
    /// At most 10 frames wait per client; when full, the oldest is dropped, and the per-request
    /// channel passes a callback that disposes dropped items. Single reader and writer match the
    /// one loop and one subscription.
    /// </summary>
    private static readonly BoundedChannelOptions ChannelOptions = new(10)
    {
        FullMode = BoundedChannelFullMode.DropOldest,
        SingleWriter = true,
        SingleReader = true
    };
    
    public static void MapCameraStreamEndpoints(this WebApplication application)
    {
        application.MapGet("/api/camera/{id}/stream", async (
            HttpContext context, 
            uint id, 
            int width, 
            int height, 
            CancellationToken cancellationToken) =>
        {
            // Rejects zero or negative query dimensions before any streaming header is set.
            if (width <= 0 || height <= 0)
            {
                context.Response.StatusCode = 400;
                return;
            }

            // Load font path
            var fontPath = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources", "Fonts", "Orbitron-Bold.ttf");

            // Set MJPEG stream headers
            context.Response.ContentType = "multipart/x-mixed-replace; boundary=frame";
            context.Response.Headers.CacheControl = "no-cache";
            context.Response.Headers.Connection = "keep-alive";

            // Fetch singleton CameraPool
            var cameraPool = context.RequestServices.GetRequiredService<CameraPool>();
            // Read once per request, so this enum value applies to every frame of the stream.
            var cameraMode = cameraPool.GetMode(id);

            // Create bounded channel for camera frames
            var channel = Channel.CreateBounded<IContext<IFrameData>>(ChannelOptions, item => item.Dispose());

            try
            {
                // ReadAllAsync below is given no token, so completing the writer on cancellation
                // is what lets the loop finish.
                using var registration = cancellationToken.Register(() =>
                {
                    channel.Writer.TryComplete();
                });

                var cameraWidth = 0;
                var cameraHeight = 0;

                // Subscribe to CameraPool
                await using var subscription = await cameraPool.SubscribeAsync(id, channel.Writer);

                // Kept across frames so the pixel buffer is allocated again only when the
                // resolution changes.
                Image<Bgra32>? image = null;
                await foreach (var item in channel.Reader.ReadAllAsync())
                {
                    using (item)
                    {
                        // Continue still disposes the item through the using block, and it skips
                        // the part terminator at the loop's end, so a skipped frame writes
                        // nothing.
                        if (!item.Data.HasLeftImage || cancellationToken.IsCancellationRequested)
                            continue;

                        cameraWidth = item.Data.Resolution.width;
                        cameraHeight = item.Data.Resolution.height;

                        // Initialize or reuse image
                        if (image == null || image.Width != cameraWidth || image.Height != cameraHeight)
                        {
                            // A resolution change replaces the image; the old one is disposed
                            // first to release its pixel memory.
                            image?.Dispose();
                            image = new Image<Bgra32>(cameraWidth, cameraHeight);
                        }

                        // Write BGRA data directly to image pixel group
                        var bufferSize = cameraWidth * cameraHeight * 4;
                        // Checked before the part headers are written, so an undersized frame
                        // never leaves a half-written part in the stream.
                        if (item.Data.LeftImage.Length < bufferSize)
                        {
                            Console.WriteLine($"Frame buffer too small: got {item.Data.LeftImage.Length}, expected {bufferSize}");
                            continue;
                        }

                        await context.Response.WriteAsync("--frame\r\n", cancellationToken);
                        await context.Response.WriteAsync("Content-Type: image/jpeg\r\n\r\n", cancellationToken);

                        // ImageSharp may hold a large image in several discontiguous buffers, so
                        // the copy either goes straight into one span or is split across segments.
                        var pixelMemoryGroup = image.GetPixelMemoryGroup();
                        if (pixelMemoryGroup.Count == 1)
                        {
                            // Single contiguous buffer
                            var targetBytes = MemoryMarshal.AsBytes(pixelMemoryGroup[0].Span);
                            item.Data.LeftImage.AsSpan(0, bufferSize).CopyTo(targetBytes);
                        }
                        else
                        {
                            // Multiple buffers
                            int sourceOffset = 0;
                            foreach (var memory in pixelMemoryGroup)
                            {
                                var targetBytes = MemoryMarshal.AsBytes(memory.Span);
                                // Example: with bufferSize 3,686,400 and two segments of 2,000,000
                                // bytes, the first copy takes 2,000,000 and the second takes
                                // 1,686,400, and then the break ends the loop.
                                int bytesToCopy = Math.Min(targetBytes.Length, bufferSize - sourceOffset);
                                item.Data.LeftImage.AsSpan(sourceOffset, bytesToCopy).CopyTo(targetBytes);
                                sourceOffset += bytesToCopy;
                                if (sourceOffset >= bufferSize)
                                    break;
                            }
                        }

                        // Draw bounding boxes
                        var outlineColor = Color.FromRgb(30, 200, 240);
                        var boxThickness = 2f;
                        var fillColor = Color.FromRgba(95, 45, 200, 50);
                        var alertOverlay = Color.FromRgba(255, 0, 0, 100);
                        foreach (var obj in item.Data.DetectedObjects)
                        {
                            // Only people are drawn, and only those with a finite distance.
                            if (obj.Type != sl.OBJECT_CLASS.PERSON) continue;
                            if (float.IsFinite(obj.Distance))
                            {
                                // In backward mode a person closer than 2 tints the whole frame
                                // red. This runs before that person's polygon is drawn, so the box
                                // stays on top of the tint.
                                if (obj.Distance < 2f && cameraMode == CameraInstance.CameraMode.Backward)
                                {
                                    image.Mutate(ctx =>
                                    {
                                        ctx.Fill(alertOverlay);
                                    });
                                }
                                // Convert Vector2 to PointF
                                var points = obj.BoundingBox.Select(v => new PointF(v.X, v.Y)).ToArray();
                                var polygon = new SixLabors.ImageSharp.Drawing.Polygon(points);

                                // Semi-transparent fill
                                image.Mutate(ctx =>
                                {
                                    ctx.Fill(fillColor, polygon);
                                });

                                // Outline
                                image.Mutate(ctx =>
                                {
                                    ctx.Draw(outlineColor, boxThickness, polygon);
                                });
                                
                                // Load label font
                                if (File.Exists(fontPath))
                                {
                                    var fontCollection = new FontCollection();
                                    var fontFamily = fontCollection.Add(fontPath);
                                    var font = fontFamily.CreateFont(12, FontStyle.Bold);
                                    var position = new PointF(points[0].X + 5, points[0].Y + 5);
                                }
                            }
                        }

                        // Flip image for backward mode
                        if (cameraMode == CameraInstance.CameraMode.Backward)
                        {
                            // The flip comes after drawing, so boxes placed in camera coordinates
                            // are mirrored along with the pixels.
                            image.Mutate(ctx => ctx.Flip(FlipMode.Horizontal));
                        }

                        // Encode and wrap as MJPEG
                        await image.SaveAsJpegAsync(context.Response.Body, cancellationToken);
                    }

                    // Runs after the item is disposed and closes the current multipart part; the
                    // flush sends each frame to the client right away instead of letting it wait
                    // in a buffer.
                    await context.Response.WriteAsync("\r\n", cancellationToken);
                    await context.Response.Body.FlushAsync(cancellationToken);
                }
            }
            catch (OperationCanceledException)
            {
                // Gracefully handle client disconnect
            }
            catch (Exception ex)
            {
                // Once frames have been sent, the headers are committed, so the status can change
                // only if the failure came before the first write.
                Console.WriteLine($"Camera stream {id} failed: {ex}");
                if (!context.Response.HasStarted)
                    context.Response.StatusCode = 500;
            }
        });
    }
}
