/*
 * Resolves the vehicle types query from the local database, filling an empty table once from a
 * remote GraphQL service and downloading each type's asset bundle before saving.
 */
using HotChocolate;
using HotChocolate.Types;
using Microsoft.EntityFrameworkCore;
using Fenlevan.Edge.GraphQL;
using Fenlevan.Edge.Server.Database;
using Fenlevan.Edge.Server.Database.ValueObjects;
using Fenlevan.Edge.Server.GraphQLClient;

namespace Fenlevan.Edge.Server.GraphQL.VehicleTypes;

[ExtendObjectType(OperationTypeNames.Query)]
public class VehicleTypeQueries
{
    public async Task<IEnumerable<VehicleType>> VehicleTypes(
        ApplicationDbContext context,
        IServiceScopeFactory serviceScopeFactory,
        CancellationToken cancellationToken = default)
    {
        var vehicleTypes = await context.VehicleTypes.ToListAsync(cancellationToken);
        // Only an empty table triggers the remote fetch; a table with any rows is returned as is.
        if (vehicleTypes.Count == 0)
        {
            await using var scope = serviceScopeFactory.CreateAsyncScope();
            var graphQlClient = scope.ServiceProvider.GetRequiredService<IGraphQLClient>();
            
            await foreach (var remoteVehicleType in graphQlClient.ListVehicleTypesAsync(cancellationToken))
            {
                context.VehicleTypes.Add(remoteVehicleType);
                vehicleTypes.Add(remoteVehicleType);
            }
            
            using var httpClient = scope.ServiceProvider.GetRequiredService<IHttpClientFactory>()
                .CreateClient("HttpClient");
            
            // The downloads run concurrently and the rows are saved only after all of them finish,
            // so a failed download leaves nothing saved and the next call fetches again.
            await Task.WhenAll(vehicleTypes.Select(x => x.AssetBundle.DownloadAsync(httpClient, cancellationToken)));
            
            await context.SaveChangesAsync(cancellationToken);
        }
        
        return vehicleTypes;
    }
    
}
