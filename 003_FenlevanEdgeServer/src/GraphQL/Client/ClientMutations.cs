using AppAny.HotChocolate.FluentValidation;
using HotChocolate;
using HotChocolate.Authorization;
using HotChocolate.Types;
using Microsoft.EntityFrameworkCore;
using Fenlevan.Edge.GraphQL;
using Fenlevan.Edge.Server.Authentication;
using Fenlevan.Edge.Server.GraphQL.Client.Inputs;
using Fenlevan.Edge.Server.Database.Models;
using Fenlevan.Edge.Server.StateManagement.Models;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.DependencyInjection;
using Fenlevan.Edge.Server.GraphQLClient;
using Fenlevan.Edge.Server.Hardware;
using Fenlevan.Edge.Server.Hardware.Models;
using Fenlevan.Edge.Server.Database.ValueObjects;
using System.Numerics;
using Fenlevan.Edge.Server.Database;
using Result = Fenlevan.Edge.Server.GraphQL.Models.Result;

namespace Fenlevan.Edge.Server.GraphQL.Client;

/// <summary>
/// Adds fields to the mutation root type; as shown it adds none.
/// </summary>
[ExtendObjectType(OperationTypeNames.Mutation)]
public class ClientMutations
{
}
