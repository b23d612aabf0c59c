/*
 * Turns errors reported by a remote GraphQL call made through the StrawberryShake client into a
 * HotChocolate GraphQLException, so a resolver that calls another GraphQL service can pass the
 * remote failure on to its own caller.
 */
using AppAny.HotChocolate.FluentValidation;
using HotChocolate;
using HotChocolate.AspNetCore;
using HotChocolate.CostAnalysis;
using HotChocolate.CostAnalysis.Types;
using HotChocolate.Data;
using HotChocolate.Execution;
using HotChocolate.Execution.Configuration;
using HotChocolate.Subscriptions;
using HotChocolate.Types;
using HotChocolate.Types.Pagination;
using StrawberryShake;

namespace Fenlevan.Edge.Server.GraphQL;

public static class GraphQLResultExtensions
{
    public static void ThrowIfRemoteGraphQLErrors(this StrawberryShake.IOperationResult result)
    {
        // A null Errors list makes this comparison false, so a result without errors returns
        // normally.
        if (result.Errors?.Count > 0)
        {
            var errors = result.Errors.Select(e =>
            {
                var builder = ErrorBuilder.New().SetMessage(e.Message);

                if (e.Code is not null)
                {
                    builder.SetCode(e.Code);
                }

                if (e.Extensions is not null)
                {
                    foreach (var ext in e.Extensions!)
                    {
                        builder.SetExtension(ext.Key, ext.Value);
                    }
                }

                return builder.Build();
            }).ToArray();

            // All remote errors travel in one exception, each keeping its message, code and
            // extensions.
            throw new GraphQLException(errors);
        }
    }
}
