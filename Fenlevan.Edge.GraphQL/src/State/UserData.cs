#nullable enable

using System;
using System.Collections.Generic;

namespace Fenlevan.Edge.GraphQL.State;

[System.CodeDom.Compiler.GeneratedCode("StrawberryShake", "15.1.4.0")]
public record CustomerUsersForVehicleConnectionData
{
    public CustomerUsersForVehicleConnectionData(string __typename, IReadOnlyList<CustomerUsersForVehicleEdgeData>? edges = null, IReadOnlyList<UserData>? nodes = null, PageInfoData? pageInfo = null)
    {
        this.__typename = __typename ?? throw new ArgumentNullException(nameof(__typename));
        Edges = edges;
        Nodes = nodes;
        PageInfo = pageInfo;
    }

    public string __typename { get; init; }

    public IReadOnlyList<CustomerUsersForVehicleEdgeData>? Edges { get; init; }

    public IReadOnlyList<UserData>? Nodes { get; init; }

    public PageInfoData? PageInfo { get; init; }
}

[System.CodeDom.Compiler.GeneratedCode("StrawberryShake", "15.1.4.0")]
public record CustomerUsersForVehicleEdgeData
{
    public CustomerUsersForVehicleEdgeData(string __typename, string? cursor = null, UserData? node = null)
    {
        this.__typename = __typename ?? throw new ArgumentNullException(nameof(__typename));
        Cursor = cursor;
        Node = node;
    }

    public string __typename { get; init; }

    public string? Cursor { get; init; }

    public UserData? Node { get; init; }
}

[System.CodeDom.Compiler.GeneratedCode("StrawberryShake", "15.1.4.0")]
public record UserData
{
    public UserData(string __typename, string? firstName = null, string? lastName = null, string? pinHash = null, string? userName = null)
    {
        this.__typename = __typename ?? throw new ArgumentNullException(nameof(__typename));
        FirstName = firstName;
        LastName = lastName;
        PinHash = pinHash;
        UserName = userName;
    }

    public string __typename { get; init; }

    public string? FirstName { get; init; }

    public string? LastName { get; init; }

    public string? PinHash { get; init; }

    public string? UserName { get; init; }
}
