/*
 * Keeps an in-memory voxel feature lookup for the selected site's voxel map, fed by observed
 * features and kept in step with a local database and a remote GraphQL service. ExecuteAsync waits
 * for a reload signal, loads the selected site's map and runs two loops under a per-site
 * cancellation token. One loop pushes and pulls features with the server and rebuilds the lookup
 * from the database when the database changes. The other moves features queued by UpdateAsync into
 * the lookup and saves it. SiteConfigured cancels both loops so the map is reloaded, and a shared
 * lock guards the queued features, the current lookup and the site id.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Options;
using Nito.AsyncEx;
using Fenlevan.Edge.Algorithm.Models;
using Fenlevan.Edge.GraphQL;
using Fenlevan.Edge.Server.Database;
using Fenlevan.Edge.Server.Database.Models;
using Fenlevan.Edge.Server.Spatial;
using Fenlevan.Edge.Server.Options;
using StrawberryShake;
using System.Threading;

namespace Fenlevan.Edge.Server.Modules.Tracking;

public class VoxelFeatureManager(
	ILogger<VoxelFeatureManager> logger,
	IOptions<FeatureFlags> options,
	IServiceScopeFactory serviceScopeFactory
	) : BackgroundService
{
	/// <summary>
	/// Wait between server sync rounds; each round can send unsynchronized rows, pull newer ones
	/// and rebuild the lookup.
	/// </summary>
	internal static TimeSpan ServerSyncInterval = TimeSpan.FromMinutes(15);
	/// <summary>
	/// Wait between moves of queued features into the lookup, each followed by a full save of the
	/// lookup.
	/// </summary>
	internal static TimeSpan InternalStoreInterval = TimeSpan.FromMinutes(5);
    /// <summary>
    /// Page size for both database reads and server requests; reads fetch one extra row to learn
    /// whether another page follows.
    /// </summary>
    const int LIMIT = 1000;

    /// <summary>
    /// Guards _pendingFeatures, _voxelLookup and _siteId, which UpdateAsync, the store loop,
    /// SetVoxelLookup and shutdown reach from different threads.
    /// </summary>
    readonly Lock _lock = new();
    /// <summary>
    /// Starts signalled so the first wait in ExecuteAsync passes at once and the selected map loads
    /// on startup.
    /// </summary>
    AsyncAutoResetEvent _reloadEvent = new AsyncAutoResetEvent(true);
    /// <summary>
    /// Replaced by a token linked to stoppingToken each time a map is loaded; cancelling it ends
    /// both per-site loops.
    /// </summary>
    CancellationTokenSource _siteChangedCancellationTokenSource = new CancellationTokenSource();

    readonly ILogger<VoxelFeatureManager> logger = logger;
    readonly IOptions<FeatureFlags> options = options;
    readonly IServiceScopeFactory serviceScopeFactory = serviceScopeFactory;

    VoxelLookup? _voxelLookup;
    /// <summary>
    /// Completes once, with the first lookup set; TrySetResult leaves it unchanged afterwards, so
    /// later lookups reach listeners only through LookupChanged.
    /// </summary>
    TaskCompletionSource<VoxelLookup> _voxelLookupSource = new TaskCompletionSource<VoxelLookup>(TaskCreationOptions.RunContinuationsAsynchronously);
    /// <summary>
    /// Features waiting to be applied to the lookup, keyed by the VoxelKey built from position, yaw
    /// and the map's resolutions.
    /// </summary>
    Dictionary<VoxelKey, IWorldFeature> _pendingFeatures = [];
    Guid _siteId;

    public event EventHandler<VoxelLookup>? LookupChanged;

    public void SiteConfigured(Guid siteId)
	{
        // Only a different site triggers a reload; before any lookup is published _siteId is
        // Guid.Empty, so any non-empty id triggers one.
        if(_siteId != siteId)
        {
			_reloadEvent.Set();
            // Ends the current sync and store loops, so ExecuteAsync returns to the reload wait,
            // which the Set above has already signalled.
            _siteChangedCancellationTokenSource.Cancel();            
		}
    }

    public async Task UpdateAsync(IReadOnlyList<IWorldFeature> features)
	{
        // Features arriving before a lookup exists are dropped, since the key needs the map's
        // resolutions. Nothing is awaited, so the method completes synchronously.
        if(features.Count == 0 || _voxelLookup == null) return;

        using (_lock.EnterScope())
        foreach (var f in features)
        {
            var key = VoxelKey.Create(f.X, f.Y, f.Z, f.Yaw, (float)_voxelLookup.Map.DimensionResolution, (float)_voxelLookup.Map.HeadingResolution);
            // When two features share a key before a flush, TryAdd keeps the earlier one and
            // discards the later.
            _pendingFeatures.TryAdd(key, f);
        }
	}

	private void SetVoxelLookup(Guid siteId, VoxelLookup voxelLookup)
	{
        using(_lock.EnterScope())
        {
			_siteId = siteId;
			_voxelLookup = voxelLookup;
			_voxelLookupSource.TrySetResult(voxelLookup);
		}

        // Raised after the lock is released so handlers never run while holding it.
        LookupChanged?.Invoke(this, voxelLookup);
	}


	/// <summary>
	/// Waits for the first published lookup; cancelling only abandons this wait.
	/// </summary>
	public Task<VoxelLookup> GetLookupAsync(CancellationToken cancellationToken)
	{
        return _voxelLookupSource.Task.WaitAsync(cancellationToken);	
	}

    private async Task PeriodicServerSyncAsync(ApplicationDbContext db, VoxelMap voxelMap, IGraphQLClient client, CancellationToken stoppingToken)
	{
		// Captured once so every call in this run stops together when the site changes.
		CancellationToken currentMapCancellationToken = _siteChangedCancellationTokenSource.Token;
		bool firstLoad = true;		

		do
		{
			bool databaseChanged = false;
			if (!await DatabaseHasFeaturesAsync(db, voxelMap, stoppingToken))
			{
				// first time for new site and voxelmap configuration there are no features in the database
				databaseChanged = await UpdateDatabaseFromServerAsync(db, voxelMap, client, currentMapCancellationToken);					
			}
			else if (!firstLoad)
			{				
				//this is an double phase look up, should only need to run once
                var sentFeatures = await SendToServerAsync(db, voxelMap, client, currentMapCancellationToken);
				// A failed send skips the pull, so the next round tries the send again first.
				if (sentFeatures)
				{
					databaseChanged = await UpdateDatabaseFromServerAsync(db, voxelMap, client, currentMapCancellationToken);
				}				
			}

			// On a restart with stored features, the first round skips the server and only builds
			// the lookup; sending and pulling start one ServerSyncInterval later.
			if (firstLoad || databaseChanged)
			{
				// Null means a map that already has a lookup has no stored rows, so the current
				// lookup is kept.
				if (await CreateLookupFromDatabaseAsync(db, voxelMap, currentMapCancellationToken) is VoxelLookup voxelLookup)
				{
					SetVoxelLookup(voxelMap.SiteId, voxelLookup);
				}
			}

			firstLoad = false;
			// SuppressThrowing lets a site change end the delay without an exception; the loop
			// condition then ends the run.
			await Task.Delay(ServerSyncInterval, currentMapCancellationToken).ConfigureAwait(ConfigureAwaitOptions.SuppressThrowing);
		} while (!_siteChangedCancellationTokenSource.IsCancellationRequested);
	}

	private async Task PeriodicInternalStoreAsync(CancellationToken cancellationToken)
	{
		// WhenAny does not throw when the delay is cancelled. It returns at once if a lookup was
		// published earlier, since the completion source never resets.
		await Task.WhenAny(_voxelLookupSource.Task, Task.Delay(Timeout.Infinite, cancellationToken));
		while (!cancellationToken.IsCancellationRequested)
		{
			using (_lock.EnterScope())
			{
                // Shutdown sets _voxelLookup to null, which ends this loop.
                if (_voxelLookup == null) break;

				logger.LogWarning("Storing {count} pending features", _pendingFeatures.Count);

				// Entries are applied and removed under the lock, so UpdateAsync cannot queue into
				// the dictionary during the flush.
				foreach (var (key, f) in _pendingFeatures)
				{
					_voxelLookup.Update(f);
					_pendingFeatures.Remove(key);
				}				
			}			

			// Runs outside the lock, so incoming features keep queueing while the database is
			// written.
			await SaveToDatabaseAsync(_voxelLookup);
			await Task.Delay(InternalStoreInterval, cancellationToken).ConfigureAwait(ConfigureAwaitOptions.SuppressThrowing);
		}
	}

	protected override async Task ExecuteAsync(CancellationToken stoppingToken)
	{
		// Yields so the host's start-up is not held by the synchronous part of this method.
		await Task.Yield();
		try
		{
			while (!stoppingToken.IsCancellationRequested)
			{
                // Stopping ends the wait without an exception; the next line then returns, and the
                // finally save still runs.
                await _reloadEvent.WaitAsync(stoppingToken).ConfigureAwait(ConfigureAwaitOptions.SuppressThrowing);
                if (stoppingToken.IsCancellationRequested) return;

				logger.LogInformation("Checking for Site & Voxel Map");

				// Retrieve parmereters from database				
				await using var scope = serviceScopeFactory.CreateAsyncScope();
				// The scope, client and context live for one loaded map and are disposed when the
				// site changes or the service stops.
				var client = scope.ServiceProvider.GetRequiredService<IGraphQLClient>();
				var db = scope.ServiceProvider.GetRequiredService<ApplicationDbContext>();

				// Only the first map whose site is selected is used; with none, the loop waits for
				// the next SiteConfigured signal.
				if (await db.VoxelMaps
					.AsNoTracking()
					.Where(vm => vm.Site.Selected)
					.FirstOrDefaultAsync(stoppingToken) is not VoxelMap voxelMap)
				{
					logger.LogWarning("No selected Site or Voxel Map found");
				}
				else
				{
					// Link to clean up background tasks when map changes
					_siteChangedCancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(stoppingToken);

					using var _ = logger.BeginScope(new Dictionary<string, object>() { ["VoxelMapId"] = voxelMap.Id, ["SiteId"] = voxelMap.SiteId });

					// Both loops share the site token, so a site change stops them together and
					// WhenAll finishes.
					List<Task> tasksToRun = [
						PeriodicServerSyncAsync(db, voxelMap, client, _siteChangedCancellationTokenSource.Token),
						PeriodicInternalStoreAsync(_siteChangedCancellationTokenSource.Token)
					];

					try
					{
						await Task.WhenAll(tasksToRun);
					}
					catch (OperationCanceledException) when (!stoppingToken.IsCancellationRequested)
					{
						// Only cancellation from a site change is caught here, after which the
						// outer loop reloads; cancellation from stopping reaches the outer catch.
						logger.LogInformation("Site changed while syncing Voxel Map");
					}
				}
			}
		}
		catch (OperationCanceledException) when (stoppingToken.IsCancellationRequested)
		{
			logger.LogWarning("Voxel Feature Manager has been canceled");
		}
		catch (Exception e)
		{
			// Any other exception ends the manager; the finally block still saves the lookup.
			logger.LogCritical(e, "Unexpected exception managing Voxel Lookup");
		}
		finally
		{
            // Unless mapping is disabled, the last lookup is saved. _voxelLookup is cleared first,
            // so UpdateAsync drops new features and the store loop stops.
            if(options.Value.PositioningCamera.DisableMapping == false)
            {
				logger.LogInformation("Saving last voxels to db");
				if (_voxelLookup is VoxelLookup lookup)
				{					
                    using(_lock.EnterScope())
                    {
                        _voxelLookup = null;
                    }
					// No cancellation token is passed, so the save proceeds even though
					// stoppingToken is cancelled.
					await SaveToDatabaseAsync(lookup);
				}
			}						
		}

		logger.LogWarning("Voxel feature manager has closed down");
	}

	private async Task<bool> SendToServerAsync(ApplicationDbContext db, VoxelMap voxelMap, IGraphQLClient client, CancellationToken cancellationToken)
	{
        // Returns true whenever no error occurred, including when nothing needed sending; the
        // caller then pulls from the server.
        if (options.Value.Send.DisableVoxelMap) return false;

		try
		{
			bool more;
			long lastSentId = 0;
			// Rows qualify when they are unsynchronized and were either never stamped by the
			// server or observed after their server timestamp. Paging is by Id: 2500 such rows
			// give fetches of 1001, 1001 and 500, sending 1000, 1000 and 500.
			do
			{
				// Get un-synchronized database records and send them to the remote voxel web service
				var featuresList = await db.VoxelMapFeatures
					.Where(f => f.VoxelMapId == voxelMap.Id && f.Id > lastSentId && (f.Synchronized == false && (f.ServerTimestamp == null || f.LastObserved > f.ServerTimestamp)))
					.OrderBy(f => f.Id)
					.Take(LIMIT + 1)
					.ToListAsync(cancellationToken);				
				// The extra row only marks another page; it is not sent and is fetched again on
				// the next pass.
				more = featuresList.Count > LIMIT;

				if (featuresList.Count > 0)
				{
					var features = featuresList.Take(LIMIT);
					// Find the lastSentId
					lastSentId = features.Last().Id;

					FeatureInput CreatefeatureInput(VoxelMapFeature f)
					{
						// Rows are stored right-handed Y-down and the server gets right-handed
						// Z-up; only the converted translation is used, and yaw goes across
						// unchanged.
						var t = Position.ConvertToCoordinateSystem(new System.Numerics.Vector3(f.X, f.Y, f.Z), System.Numerics.Quaternion.Zero, CoordinateSystem.RightHandedYDown, CoordinateSystem.RightHandedZUp).translation;
						return new FeatureInput() { X = (decimal)t.X, Y = (decimal)t.Y, Z = (decimal)t.Z, ObserverHeading = (decimal)f.Yaw, Score = (decimal)f.Score, Descriptor = [.. f.Descriptor.Select(d => (double)d)], LastObserved = f.LastObserved } ;
					}

					var inputs = new SaveVoxelMapFeaturesInput()
					{     
						SiteId = voxelMap.SiteId,
						VoxelMapId = voxelMap.Id,
						Features = [.. features.Select(CreatefeatureInput)]
					};
            

					var result = await client.SaveVoxelMapFeatures.ExecuteAsync(inputs, cancellationToken).ConfigureAwait(false);

					// A rejected page stops the method; pages already sent stay marked
					// synchronized, and this page's rows are retried next round.
					if(IsResultError(result, out var errors))
					{
						logger.LogError("Features failed to send: {errors}", errors);
						return false;
					}
				
					// Update records that they are synchronized
					foreach (var f in features)
					{					
						// The rows come from a tracked query, so setting the flag and saving
						// persists it.
						f.Synchronized = true;
					}

					await db.SaveChangesAsync(cancellationToken).ConfigureAwait(false);
				}			
			} while (more && !cancellationToken.IsCancellationRequested);
		}
		catch (Exception e)
		{
			// Any exception, including cancellation, is logged and reported as a failed send.
			logger.LogError(e, "Unexpected exception sending features to server");
			return false;
		}

		return true;
	}

	private async Task<bool> UpdateDatabaseFromServerAsync(ApplicationDbContext db, VoxelMap voxelMap, IGraphQLClient client, CancellationToken cancellationToken)
	{
        // Returns true only when at least one pulled row was saved.
        if (options.Value.Retrieve.DisableVoxelMap) return false;

		bool database_changed = false;

		try
		{
            // Find the most recent timestamp from the database
            var latestTimestamp = await db.VoxelMapFeatures
				.Where(f => f.VoxelMapId == voxelMap.Id)
				.OrderByDescending(f => f.ServerTimestamp)
				.Select(f => f.ServerTimestamp)
				.FirstOrDefaultAsync(cancellationToken);

			// Null when the map has no rows; it is passed to the server query along with the page
			// cursor.
			logger.LogInformation("Latest Voxel Feature is {timestamp}", latestTimestamp);

			// Get new Voxel Map Features from the remote web service
			string? endCursor = null;

			do
			{
				var after = endCursor;
				// Cleared before each request so any path that does not reach a next page ends the
				// loop.
				endCursor = null;

				var pageResults = await client.ListSiteVoxelFeatures.ExecuteAsync(voxelMap.SiteId, voxelMap.Id, latestTimestamp, after, LIMIT, cancellationToken);

				if (pageResults.IsSuccessResult() && pageResults.Data?.SiteVoxelFeatures?.Nodes is not null)
				{
                    // Current strategy is to add new features

                    int count = 0;
					foreach (var f in pageResults.Data.SiteVoxelFeatures.Nodes)
					{
						// Deleted server features are skipped, not removed locally.
						if (f.IsDeleted) continue;
						// Create a database record
						var r = Position.ConvertToCoordinateSystem(
							new System.Numerics.Vector3((float)f.X, (float)f.Y, (float)f.Z), System.Numerics.Quaternion.Zero,
							CoordinateSystem.RightHandedZUp, CoordinateSystem.RightHandedYDown
							).translation;

                        // Pulled rows are marked synchronized, so SendToServerAsync never sends
                        // them back.
                        var feature = new VoxelMapFeature()
						{
							ServerTimestamp = f.Timestamp,
							LastObserved = f.Timestamp,
							VoxelMapId = voxelMap.Id,
							X = r.X, Y = r.Y, Z = r.Z,
							Yaw = (float)f.ObserverHeading,
							Score = (float)f.Score,
							Descriptor = [.. f.Descriptor.Select(d => (float)d)],
							Synchronized = true
						};

						db.VoxelMapFeatures.Add(feature);
						count++;
					}					

					// Save the features to the database
					var featureSaveCount = await db.SaveChangesAsync(cancellationToken);
					logger.LogInformation("Received {featureCount}, Saved {savedFeatureCount}", count, featureSaveCount);

					// Each page is saved on its own, so pages saved before a later failure still
					// count as a change.
					if (featureSaveCount > 0)
					{
						database_changed = true;
					}

					var pageInfo = pageResults.Data.SiteVoxelFeatures.PageInfo;
					if (!pageInfo.HasNextPage) break;
					endCursor = pageInfo.EndCursor;
				}
				else
				{
					// A failed or empty response ends paging; rows from earlier pages are kept.
					var errors = string.Join<IClientError>(",", pageResults.Errors ?? []);
                    logger.LogError("Unable to retrieve features, {errors}", errors);
                    break;
				}

			} while (endCursor is not null && !cancellationToken.IsCancellationRequested);
		}
		catch (Exception e)
		{
			logger.LogError(e, "Failed to retrieve features");
		}
		
		return database_changed;
	}

	private async Task SaveToDatabaseAsync(VoxelLookup lookup)
	{
		// Uses a fresh scope and context on each call, separate from the one held by the sync
		// loop.
		await using var scope = serviceScopeFactory.CreateAsyncScope();
		try
		{
			var db = scope.ServiceProvider.GetRequiredService<ApplicationDbContext>();
			foreach (var feature in lookup)
			{
				// A non-zero Id updates the existing row in full; zero inserts a new row.
				if (feature.Id != 0)
				{
					db.VoxelMapFeatures.Update(feature);
				}
				else
				{
					db.VoxelMapFeatures.Add(feature);
				}
			}

			await db.SaveChangesAsync();

		}
		catch (Exception e)
		{
			// Logged and not rethrown, so a failed save stops neither the store loop nor shutdown.
			logger.LogCritical(e, "Unexpected exception saving Voxel Lookup features to database");
		}
	}

	private static async Task<bool> DatabaseHasFeaturesAsync(ApplicationDbContext db, VoxelMap voxelMap, CancellationToken cancellationToken)
	{
		return await db.VoxelMapFeatures
			.AsNoTracking()
			.Where(f => f.VoxelMapId == voxelMap.Id)
			.AnyAsync(cancellationToken);
	}
	private async Task<VoxelLookup?> CreateLookupFromDatabaseAsync(ApplicationDbContext db, VoxelMap voxelMap, CancellationToken cancellationToken)
	{
		// Starts from an empty lookup for the map and applies every stored row in Id order.
		var lookup = voxelMap.CreateLookup();

		int featureCount = 0;

		try
		{
			bool readNext;
			long lastId = 0;

			do
			{
				var features = await db.VoxelMapFeatures
					.AsNoTracking()
					.Where(f => f.VoxelMapId == voxelMap.Id && f.Id > lastId)
					.OrderBy(f => f.Id)
					.Take(LIMIT + 1)
					.ToArrayAsync(cancellationToken);

				readNext = features.Length > LIMIT;

				// Every fetched row is applied, the extra one included, and the next page starts
				// after it; 2001 rows load in fetches of 1001 and 1000.
				foreach (var feature in features)
				{
					featureCount++;
					lookup.Update(feature);
					lastId = feature.Id;
				}
			} while (readNext && !cancellationToken.IsCancellationRequested);
		}
		catch (Exception e)
		{
			// After a failure, whatever rows were read so far still form the returned lookup.
			logger.LogError(e, "Unexpected exception loading features from database");
		}

		// Null when the map has no stored features, so the caller keeps its current lookup instead
		// of publishing an empty one; a map with no lookup yet gets the empty one, so mapping can start.
		return featureCount > 0 || _voxelLookup?.Map.Id != voxelMap.Id ? lookup : null;
	}

    /// <summary>
    /// Checks transport errors first, then errors returned in the mutation payload; a payload with
    /// an empty error list counts as success.
    /// </summary>
    internal static bool IsResultError(IOperationResult<ISaveVoxelMapFeaturesResult> result, out string[] errors)
    {
        if (result.IsErrorResult())
        {
            errors = [.. result.Errors.Select(e => e.Message)];
            return true;
		}

        errors = [];

		if (result.Data?.SaveVoxelMapFeatures is not null)
        {
            if (result.Data.SaveVoxelMapFeatures.Errors is not null)
            {
                errors = [.. result.Data.SaveVoxelMapFeatures.Errors.Select(e => e.Message)];
			}				                       
		}

        return errors.Length > 0;
	}
}
