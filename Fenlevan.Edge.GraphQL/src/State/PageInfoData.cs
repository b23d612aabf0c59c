#nullable enable

using System;

namespace Fenlevan.Edge.GraphQL.State;

[System.CodeDom.Compiler.GeneratedCode("StrawberryShake", "15.1.4.0")]
public record PageInfoData
{
    public PageInfoData(string __typename, bool? hasNextPage = null, string? endCursor = null, bool? hasPreviousPage = null, string? startCursor = null)
    {
        this.__typename = __typename ?? throw new ArgumentNullException(nameof(__typename));
        HasNextPage = hasNextPage;
        EndCursor = endCursor;
        HasPreviousPage = hasPreviousPage;
        StartCursor = startCursor;
    }

    public string __typename { get; init; }

    public bool? HasNextPage { get; init; }

    public string? EndCursor { get; init; }

    public bool? HasPreviousPage { get; init; }

    public string? StartCursor { get; init; }
}
