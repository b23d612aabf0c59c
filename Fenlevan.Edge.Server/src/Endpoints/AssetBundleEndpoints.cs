/*
 * Serves a stored asset bundle file on an anonymous GET route whose id is "site", "vehicle" or a
 * GUID. The handler turns the id into a database lookup: the selected site's bundle, the bundle of
 * the registered vehicle type, or the bundle with that GUID. AssetBundleResult then sends the
 * bundle file with its content type and ETag, or 404 when the bundle is not found or not
 * downloaded.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.EntityFrameworkCore;
using Microsoft.Net.Http.Headers;
using Fenlevan.Edge.Server.Database;
using Fenlevan.Edge.Server.Database.Models;
using Fenlevan.Edge.Server.Database.ValueObjects;
using Fenlevan.Edge.Server.Extensions;
using Fenlevan.Edge.Server.StateManagement.Models;

namespace Fenlevan.Edge.Server.Endpoints;

internal static class AssetBundleEndpoints
{
    private const string SITE = "site";
    private const string VEHICLE = "vehicle";

    public static WebApplication MapAssetBundleEndpoints(this WebApplication app)
    {
        app.MapGet("/api/assetbundles/{id}/bundle", GetBundleAsync)
            .AllowAnonymous();

        return app;
    }

    private static async Task<IResult> GetBundleAsync(string id, ApplicationDbContext context, IAppState appState, CancellationToken cancellationToken = default)
    {
        // Every id, including a GUID, gets 500 while there is no registration, because the vehicle
        // lookup needs the registration's VehicleTypeId.
        if (appState.Registration is not null)
        {
            AssetBundle? assetBundle = null;
            // "site" and "vehicle" match in any letter case, so "SITE" works. An id that is
            // neither of them and not a GUID leaves assetBundle null, which gives 404.
            if (SITE.Equals(id, StringComparison.OrdinalIgnoreCase))
            {
                // FirstOrDefault takes a single selected site, so when several are selected only
                // one of them is served.
                assetBundle = await context.Sites.AsNoTracking().Where(s => s.Selected).Select(s => s.AssetBundle)
                    .FirstOrDefaultAsync(cancellationToken).ConfigureAwait(false);
            }
            else if (VEHICLE.Equals(id, StringComparison.OrdinalIgnoreCase))
            {
                assetBundle = await context.VehicleTypes.AsNoTracking().Where(t => t.Id == appState.Registration.VehicleTypeId).Select(t => t.AssetBundle)
                    .FirstOrDefaultAsync(cancellationToken).ConfigureAwait(false);
            }
            else if (Guid.TryParse(id, out var assetBundleId))
            {
                assetBundle = await context.AssetBundles.AsNoTracking().FirstOrDefaultAsync(x => x.Id == assetBundleId, cancellationToken).ConfigureAwait(false);
            }

            return AssetBundleResult(assetBundle);
        }

        return Results.InternalServerError();
    }

    private static IResult AssetBundleResult(AssetBundle? assetBundle)
    {
        // A bundle that has a record but is not downloaded gets the same 404 as a missing one.
        if (assetBundle == null || !assetBundle.IsDownloaded())
        {
            return Results.NotFound();
        }

        // With no stored ETag, no entity tag is sent. With one, the file result can answer
        // conditional requests such as If-None-Match.
        var entityTag = assetBundle.Bundle.ETag is null ? null : new EntityTagHeaderValue(assetBundle.Bundle.ETag);
        return Results.File(assetBundle.BundleFile.FullName, assetBundle.Bundle.ContentType, null, null, entityTag);
    }
}
