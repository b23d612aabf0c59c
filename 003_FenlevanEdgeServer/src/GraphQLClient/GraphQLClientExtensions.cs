using System.Runtime.CompilerServices;
using Fenlevan.Edge.GraphQL;
using Fenlevan.Edge.Server.Database.Models;
using Fenlevan.Edge.Server.GraphQL;
using VehicleType = Fenlevan.Edge.Server.Database.ValueObjects.VehicleType;

namespace Fenlevan.Edge.Server.GraphQLClient;

/// <summary>
/// Pages through the hub's lists from a null cursor while there is a next page, mapping the nodes to
/// the local models. An error result throws with the hub's errors.
/// </summary>
public static class GraphQLClientExtensions
{
    public static async IAsyncEnumerable<Customer> ListCustomersAsync(this IGraphQLClient client, [EnumeratorCancellation] CancellationToken cancellationToken = default)
    {
        string? cursor = null;
        do
        {
            var result = await client.ListCustomers.ExecuteAsync(cursor, cancellationToken);
            result.ThrowIfRemoteGraphQLErrors();
            foreach (var node in result.Data!.Customers.Nodes)
                yield return new Customer { Id = node.Id, Name = node.Name };
            cursor = result.Data.Customers.PageInfo.HasNextPage ? result.Data.Customers.PageInfo.EndCursor : null;
        } while (cursor is not null);
    }

    public static async IAsyncEnumerable<VehicleType> ListVehicleTypesAsync(this IGraphQLClient client, [EnumeratorCancellation] CancellationToken cancellationToken = default)
    {
        string? cursor = null;
        do
        {
            var result = await client.ListVehicleTypes.ExecuteAsync(cursor, cancellationToken);
            result.ThrowIfRemoteGraphQLErrors();
            foreach (var node in result.Data!.VehicleTypes.Nodes)
            {
                var bundle = node.AssetBundle;
                yield return new VehicleType
                {
                    Id = node.Id,
                    Name = node.Name,
                    AssetBundleId = bundle.Id,
                    AssetBundle = new AssetBundle(bundle.Id, bundle.Bundle.Url, bundle.Bundle.ContentType, bundle.Bundle.ETag),
                };
            }
            cursor = result.Data.VehicleTypes.PageInfo.HasNextPage ? result.Data.VehicleTypes.PageInfo.EndCursor : null;
        } while (cursor is not null);
    }

    public static async IAsyncEnumerable<Site> ListSitesAsync(this IGraphQLClient client, [EnumeratorCancellation] CancellationToken cancellationToken = default)
    {
        string? cursor = null;
        do
        {
            var result = await client.ListSites.ExecuteAsync(cursor, cancellationToken);
            result.ThrowIfRemoteGraphQLErrors();
            foreach (var node in result.Data!.Sites.Nodes)
            {
                var bundle = node.AssetBundle;
                yield return new Site
                {
                    Id = node.Id,
                    Name = node.Name,
                    AssetBundleId = bundle.Id,
                    AssetBundle = new AssetBundle(bundle.Id, bundle.Bundle.Url, bundle.Bundle.ContentType, bundle.Bundle.ETag),
                    VoxelMaps = node.VoxelMaps.Select(map => new VoxelMap
                    {
                        Id = map.Id,
                        SiteId = node.Id,
                        DimensionResolution = map.DimensionResolution,
                        HeadingResolution = map.HeadingResolution,
                        DeleteThreshold = map.DeleteThreshold,
                    }).ToList(),
                };
            }
            cursor = result.Data.Sites.PageInfo.HasNextPage ? result.Data.Sites.PageInfo.EndCursor : null;
        } while (cursor is not null);
    }

    public static async IAsyncEnumerable<User> ListUsersAsync(this IGraphQLClient client, [EnumeratorCancellation] CancellationToken cancellationToken = default)
    {
        string? cursor = null;
        do
        {
            var result = await client.ListUsers.ExecuteAsync(cursor!, cancellationToken);
            result.ThrowIfRemoteGraphQLErrors();
            var users = result.Data!.CustomerUsersForVehicle;
            foreach (var node in users.Nodes)
                yield return new User { UserName = node.UserName, FirstName = node.FirstName ?? "", LastName = node.LastName ?? "", PinHash = node.PinHash ?? "" };
            cursor = users.PageInfo.HasNextPage ? users.PageInfo.EndCursor : null;
        } while (cursor is not null);
    }
}
