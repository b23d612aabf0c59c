/*
 * Lists customers from the hub, resolving the GraphQL client in its own async scope, collecting
 * the whole async stream, and returning the customers sorted by name.
 */
using HotChocolate;
using HotChocolate.Authorization;
using HotChocolate.Types;
using Microsoft.EntityFrameworkCore;
using Fenlevan.Edge.Server.Authentication;
using Fenlevan.Edge.Server.Database;
using Fenlevan.Edge.Server.Database.Models;
using Fenlevan.Edge.Server.GraphQLClient;
using Microsoft.Extensions.DependencyInjection;
using Fenlevan.Edge.GraphQL;
using Microsoft.Extensions.Options;

namespace Fenlevan.Edge.Server.GraphQL.Customers;

[ExtendObjectType(OperationTypeNames.Query)]
public class CustomerQueries
{
    public async Task<IEnumerable<Customer>> Customers(
        IServiceScopeFactory serviceScopeFactory,
        CancellationToken cancellationToken = default)
    {
        List<Customer> customers = [];

        // The scope, and the client resolved from it, is disposed when the method returns, after
        // the stream has been fully read into the list.
        await using var scope = serviceScopeFactory.CreateAsyncScope();

        var client = scope.ServiceProvider
            .GetRequiredService<Fenlevan.Edge.GraphQL.IGraphQLClient>();

        await foreach (Customer customer in client.ListCustomersAsync(cancellationToken))
            customers.Add(customer);

        // Sorts the already collected list, so nothing is read from the client after the scope is
        // gone.
        return customers.OrderBy(c => c.Name);
    }
}
