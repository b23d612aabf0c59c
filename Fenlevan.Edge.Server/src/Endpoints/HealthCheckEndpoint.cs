/*
 * Answers a liveness probe with 200 "ok" when the camera pool returns properties for at least one
 * camera, and with 404 "bad" otherwise.
 */
using System.Text.Json;
using Fenlevan.Edge.Server.Hardware;

namespace Fenlevan.Edge.Server.Endpoints;

public static class HealthCheckEndpoint
{
    public static void MapHealthCheckEndpoint(this WebApplication application)
    {
        // The pool is resolved per request; the route is named HealthCheck and hidden from API
        // descriptions.
        application.MapGet("/api/health", (HttpContext context) =>
        {
            var cameraPool = context.RequestServices.GetRequiredService<CameraPool>();
            var cameraData = cameraPool.GetAllCameraProperties();
            // An empty property collection is treated as no camera being available.
            if (cameraData.Count > 0)
            {
                context.Response.StatusCode = 200;
                context.Response.ContentType = "text/plain";
                return context.Response.WriteAsync("ok");
            }
            else
            {
                context.Response.StatusCode = 404;
                context.Response.ContentType = "text/plain";
                return context.Response.WriteAsync("bad");
            }
        }).WithName("HealthCheck").ExcludeFromDescription();
    }
}
