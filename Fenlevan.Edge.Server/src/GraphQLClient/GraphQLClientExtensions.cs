/*
 * Turns the hub's paged list queries into async streams of local models. Each public method gives
 * PageAsync two things: a call that runs its query for a cursor, and a mapping that returns the
 * page's mapped nodes, whether another page exists and the end cursor. Requests are made lazily,
 * one page at a time, as the caller enumerates.
 */
using Fenlevan.Edge.GraphQL;
using Fenlevan.Edge.Server.Database.Models;
using Fenlevan.Edge.Server.GraphQL;
using StrawberryShake;
using VehicleType = Fenlevan.Edge.Server.Database.ValueObjects.VehicleType;

namespace Fenlevan.Edge.Server.GraphQLClient;

/// <summary>
/// Pages through the hub's lists from a null cursor while there is a next page, mapping the nodes to
/// the local models. An error result throws with the hub's errors.
/// </summary>
public static class GraphQLClientExtensions
{
    public static IAsyncEnumerable<Customer> ListCustomersAsync(this IGraphQLClient client, CancellationToken cancellationToken = default)
        => PageAsync(cursor => client.ListCustomers.ExecuteAsync(cursor, cancellationToken), data =>
            (data.Customers.Nodes.Select(node => new Customer { Id = node.Id, Name = node.Name }), data.Customers.PageInfo.HasNextPage, data.Customers.PageInfo.EndCursor));

    /// <summary>
    /// Each vehicle type gets an asset bundle built from the nested bundle's id, URL, content type
    /// and ETag, and its AssetBundleId is set to the same id.
    /// </summary>
    public static IAsyncEnumerable<VehicleType> ListVehicleTypesAsync(this IGraphQLClient client, CancellationToken cancellationToken = default)
        => PageAsync(cursor => client.ListVehicleTypes.ExecuteAsync(cursor, cancellationToken), data =>
            (data.VehicleTypes.Nodes.Select(node => new VehicleType
            {
                Id = node.Id,
                Name = node.Name,
                AssetBundleId = node.AssetBundle.Id,
                AssetBundle = new AssetBundle(node.AssetBundle.Id, node.AssetBundle.Bundle.Url, node.AssetBundle.Bundle.ContentType, node.AssetBundle.Bundle.ETag),
            }), data.VehicleTypes.PageInfo.HasNextPage, data.VehicleTypes.PageInfo.EndCursor));

    /// <summary>
    /// Voxel maps are copied into a list for each site, and each map points back to its site
    /// through SiteId.
    /// </summary>
    public static IAsyncEnumerable<Site> ListSitesAsync(this IGraphQLClient client, CancellationToken cancellationToken = default)
        => PageAsync(cursor => client.ListSites.ExecuteAsync(cursor, cancellationToken), data =>
            (data.Sites.Nodes.Select(node => new Site
            {
                Id = node.Id,
                Name = node.Name,
                AssetBundleId = node.AssetBundle.Id,
                AssetBundle = new AssetBundle(node.AssetBundle.Id, node.AssetBundle.Bundle.Url, node.AssetBundle.Bundle.ContentType, node.AssetBundle.Bundle.ETag),
                VoxelMaps = node.VoxelMaps.Select(map => new VoxelMap
                {
                    Id = map.Id,
                    SiteId = node.Id,
                    DimensionResolution = map.DimensionResolution,
                    HeadingResolution = map.HeadingResolution,
                    DeleteThreshold = map.DeleteThreshold,
                }).ToList(),
            }), data.Sites.PageInfo.HasNextPage, data.Sites.PageInfo.EndCursor));

    /// <summary>
    /// A missing first name, last name or PIN hash becomes an empty string.
    /// </summary>
    public static IAsyncEnumerable<User> ListUsersAsync(this IGraphQLClient client, CancellationToken cancellationToken = default)
        => PageAsync(cursor => client.ListUsers.ExecuteAsync(cursor!, cancellationToken), data =>
            (data.CustomerUsersForVehicle.Nodes.Select(node => new User { UserName = node.UserName, FirstName = node.FirstName ?? "", LastName = node.LastName ?? "", PinHash = node.PinHash ?? "" }),
                data.CustomerUsersForVehicle.PageInfo.HasNextPage, data.CustomerUsersForVehicle.PageInfo.EndCursor));

    /// <summary>
    /// Both delegates come from the public methods: execute runs one query, and read pulls the
    /// items and the paging info out of its data.
    /// </summary>
    private static async IAsyncEnumerable<T> PageAsync<TResult, T>(Func<string?, Task<IOperationResult<TResult>>> execute,
        Func<TResult, (IEnumerable<T> Items, bool HasNextPage, string? EndCursor)> read)
        where TResult : class
    {
        // Null asks for the first page.
        string? cursor = null;
        do
        {
            var result = await execute(cursor);
            // Throws before the data is read, so a failed page ends the stream after the items of
            // earlier pages have already been yielded.
            result.ThrowIfRemoteGraphQLErrors();
            var (items, hasNextPage, endCursor) = read(result.Data!);
            foreach (var item in items)
                yield return item;
            // Example: page one, fetched with a null cursor, reports a next page and end cursor c,
            // so the next call passes c. A page that reports no next page, or a null end cursor,
            // ends the loop.
            cursor = hasNextPage ? endCursor : null;
        } while (cursor is not null);
    }
}
