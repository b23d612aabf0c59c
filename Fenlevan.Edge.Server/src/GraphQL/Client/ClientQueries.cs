/*
 * Answers whether this server has client credentials, by asking the credential store and reporting
 * true when it returns a non-null value.
 */
using Microsoft.EntityFrameworkCore;
using Fenlevan.Edge.Server.Authentication;
using Fenlevan.Edge.Server.Database;
using Fenlevan.Edge.Server.GraphQLClient;
using HotChocolate;
using HotChocolate.Authorization;
using HotChocolate.Types;

namespace Fenlevan.Edge.Server.GraphQL.Client;

[ExtendObjectType(OperationTypeNames.Query)]
public class ClientQueries
{
    public async Task<bool> IsClientRegistered(
        [Service] IClientCredentialStore credentialStore) 
        => await credentialStore.GetClientCredentialsAsync() is not null;
}
