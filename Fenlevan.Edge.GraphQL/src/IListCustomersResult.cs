using System.CodeDom.Compiler;
using System.Collections.Generic;

#nullable enable

namespace Fenlevan.Edge.GraphQL;

[GeneratedCode("StrawberryShake", "15.1.4.0")]
public interface IListCustomersResult
{
    IListCustomers_Customers Customers { get; }
}
#nullable restore

#nullable enable

[GeneratedCode("StrawberryShake", "15.1.4.0")]
public interface IListCustomers_Customers
{
    IReadOnlyList<IListCustomers_Customers_Nodes> Nodes { get; }

    IListCustomers_Customers_PageInfo PageInfo { get; }
}
#nullable restore

#nullable enable

[GeneratedCode("StrawberryShake", "15.1.4.0")]
public interface IListCustomers_Customers_Nodes
{
    global::System.Guid Id { get; }

    string Name { get; }
}
#nullable restore

#nullable enable

[GeneratedCode("StrawberryShake", "15.1.4.0")]
public interface IListCustomers_Customers_PageInfo
{
    bool HasNextPage { get; }

    string? EndCursor { get; }
}
#nullable restore
