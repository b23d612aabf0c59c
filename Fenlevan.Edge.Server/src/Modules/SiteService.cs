/*
 * Keeps a local database copy of sites and serves it, syncing from the server when the table is
 * empty or a refresh is forced. A sync streams sites over GraphQL and upserts each site's asset
 * bundle, voxel maps and the site itself into the injected context. Bundle downloads start during
 * the stream and are awaited together. Local sites absent from the server are then deleted, all
 * changes are saved once, and the table is re-read.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Fenlevan.Edge.Server.Database;
using Fenlevan.Edge.Server.Database.Models;
using Fenlevan.Edge.Server.GraphQLClient;

namespace Fenlevan.Edge.Server.Modules;

public class SiteService
{
    private readonly ApplicationDbContext _context;
    private readonly Microsoft.Extensions.DependencyInjection.IServiceScopeFactory _scopeFactory;

    public SiteService(ApplicationDbContext context, Microsoft.Extensions.DependencyInjection.IServiceScopeFactory scopeFactory)
    {
        _context     = context;
        _scopeFactory = scopeFactory;
    }

    /// <summary>
    /// Returns the local cache immediately if it has data, otherwise blocks and syncs from
    /// the server. Pass <paramref name="forceSync"/> = true to always refresh from the server.
    /// </summary>
    public async Task<List<Site>> ListAsync(bool forceSync = false, CancellationToken cancellationToken = default)
    {
        // The empty list routes a forced call to the server; an empty local table does too, so a
        // server with no sites causes a sync on every call.
        var cached = forceSync ? new List<Site>() : await _context.Sites.ToListAsync(cancellationToken);
        return cached.Count > 0 ? cached : await UpdateSitesFromServerAsync(cancellationToken);
    }

    /// <summary>
    /// Fetches all sites from the server, upserts them into the local cache (replacing any
    /// previous data), saves to the database, and returns the cached list.
    /// </summary>
    private async Task<List<Site>> UpdateSitesFromServerAsync(CancellationToken cancellationToken = default)
    {
        // The scope only supplies the HTTP and GraphQL clients; entities stay tracked by the
        // injected context, which outlives the scope.
        await using var scope = _scopeFactory.CreateAsyncScope();
        var httpClient     = scope.ServiceProvider.GetRequiredService<IHttpClientFactory>().CreateClient("HttpClient");
        var graphQLClient  = scope.ServiceProvider.GetRequiredService<Fenlevan.Edge.GraphQL.IGraphQLClient>();
        var bundleTasks    = new List<Task>();
        var fetchedSiteIds = new List<Guid>();

        await foreach (var fetched in graphQLClient.ListSitesAsync(cancellationToken))
        {
            fetchedSiteIds.Add(fetched.Id);

            var fetchedBundle = fetched.AssetBundle;
            if (fetchedBundle is not null)
            {
                // On a hit the tracked bundle is updated and put back on the fetched site, so the
                // site references one tracked instance per key instead of adding a duplicate.
                var existingBundle = _context.AssetBundles.Find([fetchedBundle.Id]);
                if (existingBundle is not null)
                {
                    _context.Entry(existingBundle).CurrentValues.SetValues(fetchedBundle);
                    existingBundle.Bundle = fetchedBundle.Bundle;
                    _context.Entry(existingBundle).State = Microsoft.EntityFrameworkCore.EntityState.Modified;
                    fetched.AssetBundle = existingBundle;
                }
                else
                {
                    _context.AssetBundles.Add(fetchedBundle);
                }
                // Downloads run while the stream continues and are awaited after it ends.
                bundleTasks.Add(fetchedBundle.DownloadAsync(httpClient, cancellationToken));
            }
            
            // Copying to an array lets the loop swap entries in fetched.VoxelMaps without
            // enumerating the collection it is changing.
            var fetchedVoxelMaps = fetched.VoxelMaps.ToArray();
            foreach (var fetchedVoxelMap in fetchedVoxelMaps)
            {
                var existingVoxelMap = _context.VoxelMaps.Find([fetchedVoxelMap.Id]);
                if (existingVoxelMap is not null)
                {
                    _context.Entry(existingVoxelMap).CurrentValues.SetValues(fetchedVoxelMap);
                    _context.Entry(existingVoxelMap).State = Microsoft.EntityFrameworkCore.EntityState.Modified;
                    fetched.VoxelMaps.Remove(fetchedVoxelMap);
                    fetched.VoxelMaps.Add(existingVoxelMap);
                }
                else
                {
                    _context.VoxelMaps.Add(fetchedVoxelMap);
                }
            }
            
            var existing = _context.Sites.Find([fetched.Id]);
            if (existing is not null)
            {
                // Server values overwrite every mapped property except Selected, which stays local
                // and is restored after SetValues.
                var selected          = existing.Selected;
                _context.Entry(existing).CurrentValues.SetValues(fetched);
                existing.AssetBundle  = fetched.AssetBundle;
                existing.Selected     = selected;
                _context.Entry(existing).State = Microsoft.EntityFrameworkCore.EntityState.Modified;
            }
            else
            {
                _context.Sites.Add(fetched);
            }
        }

        // A failed download throws here, before stale removal and SaveChangesAsync run.
        await Task.WhenAll(bundleTasks);

        // If the server returned no sites, every local site counts as stale and is removed.
        var stale = await _context.Sites.Where(s => !fetchedSiteIds.Contains(s.Id)).ToListAsync(cancellationToken);
        _context.Sites.RemoveRange(stale);

        await _context.SaveChangesAsync(cancellationToken);
        return await _context.Sites.ToListAsync(cancellationToken);
    }
}
