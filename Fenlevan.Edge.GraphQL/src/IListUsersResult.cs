using System.CodeDom.Compiler;
using System.Collections.Generic;

#nullable enable

namespace Fenlevan.Edge.GraphQL;

[GeneratedCode("StrawberryShake", "15.1.4.0")]
public interface IListUsersResult
{
    IListUsers_CustomerUsersForVehicle CustomerUsersForVehicle { get; }
}
#nullable restore

#nullable enable

[GeneratedCode("StrawberryShake", "15.1.4.0")]
public interface IListUsers_CustomerUsersForVehicle
{
    IReadOnlyList<IListUsers_CustomerUsersForVehicle_Edges> Edges { get; }

    IReadOnlyList<IListUsers_CustomerUsersForVehicle_Nodes> Nodes { get; }

    IListUsers_CustomerUsersForVehicle_PageInfo PageInfo { get; }
}
#nullable restore

#nullable enable

[GeneratedCode("StrawberryShake", "15.1.4.0")]
public interface IListUsers_CustomerUsersForVehicle_Edges
{
    string Cursor { get; }

    IListUsers_CustomerUsersForVehicle_Edges_Node Node { get; }
}
#nullable restore

#nullable enable

[GeneratedCode("StrawberryShake", "15.1.4.0")]
public interface IListUsers_CustomerUsersForVehicle_Edges_Node
{
    string? FirstName { get; }

    string? LastName { get; }

    string? PinHash { get; }

    string UserName { get; }
}
#nullable restore

#nullable enable

[GeneratedCode("StrawberryShake", "15.1.4.0")]
public interface IListUsers_CustomerUsersForVehicle_Nodes
{
    string? FirstName { get; }

    string? LastName { get; }

    string? PinHash { get; }

    string UserName { get; }
}
#nullable restore

#nullable enable

[GeneratedCode("StrawberryShake", "15.1.4.0")]
public interface IListUsers_CustomerUsersForVehicle_PageInfo
{
    string? EndCursor { get; }

    bool HasNextPage { get; }

    bool HasPreviousPage { get; }

    string? StartCursor { get; }
}
#nullable restore
