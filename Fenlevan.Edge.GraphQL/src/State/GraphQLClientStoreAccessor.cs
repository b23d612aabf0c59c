using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Text.Json;
using StrawberryShake;

namespace Fenlevan.Edge.GraphQL.State;

[GeneratedCode("StrawberryShake", "15.1.4.0")]
public class GraphQLClientStoreAccessor : IStoreAccessor
{
    public IOperationStore OperationStore
    {
        get => throw new NotSupportedException(
            "OperationStore is not supported in store less mode"
        );
    }

    public IEntityStore EntityStore
    {
        get => throw new NotSupportedException("EntityStore is not supported in store less mode");
    }

    public IEntityIdSerializer EntityIdSerializer
    {
        get =>
            throw new NotSupportedException(
                "EntityIdSerializer is not supported in store less mode"
            );
    }

    public IOperationRequestFactory GetOperationRequestFactory(Type resultType)
    {
        throw new NotSupportedException(
            "GetOperationRequestFactory is not supported in store less mode"
        );
    }

    public IOperationResultDataFactory GetOperationResultDataFactory(Type resultType)
    {
        throw new NotSupportedException(
            "GetOperationResultDataFactory is not supported in store less mode"
        );
    }
}
