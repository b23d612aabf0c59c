using System.CodeDom.Compiler;
using System.Collections.Generic;

#nullable enable

namespace Fenlevan.Edge.GraphQL;

[GeneratedCode("StrawberryShake", "15.1.4.0")]
public interface IListVehicleTypesResult
{
    IListVehicleTypes_VehicleTypes VehicleTypes { get; }
}
#nullable restore

#nullable enable

[GeneratedCode("StrawberryShake", "15.1.4.0")]
public interface IListVehicleTypes_VehicleTypes
{
    IReadOnlyList<IListVehicleTypes_VehicleTypes_Nodes> Nodes { get; }

    IListVehicleTypes_VehicleTypes_PageInfo PageInfo { get; }
}
#nullable restore

#nullable enable

[GeneratedCode("StrawberryShake", "15.1.4.0")]
public interface IListVehicleTypes_VehicleTypes_Nodes
{
    string? Description { get; }

    global::System.Guid Id { get; }

    string Name { get; }

    IListVehicleTypes_VehicleTypes_Nodes_AssetBundle AssetBundle { get; }
}
#nullable restore

#nullable enable

[GeneratedCode("StrawberryShake", "15.1.4.0")]
public interface IListVehicleTypes_VehicleTypes_Nodes_AssetBundle
{
    global::System.Guid Id { get; }

    string Name { get; }

    IListVehicleTypes_VehicleTypes_Nodes_AssetBundle_Thumbnail Thumbnail { get; }

    IListVehicleTypes_VehicleTypes_Nodes_AssetBundle_Bundle Bundle { get; }
}
#nullable restore

#nullable enable

[GeneratedCode("StrawberryShake", "15.1.4.0")]
public interface IListVehicleTypes_VehicleTypes_Nodes_AssetBundle_Bundle
{
    long? ContentLength { get; }

    string? ContentType { get; }

    string? ETag { get; }

    string Url { get; }
}
#nullable restore

#nullable enable

[GeneratedCode("StrawberryShake", "15.1.4.0")]
public interface IListVehicleTypes_VehicleTypes_Nodes_AssetBundle_Thumbnail
{
    long? ContentLength { get; }

    string? ContentType { get; }

    string? ETag { get; }

    string Url { get; }
}
#nullable restore

#nullable enable

[GeneratedCode("StrawberryShake", "15.1.4.0")]
public interface IListVehicleTypes_VehicleTypes_PageInfo
{
    bool HasNextPage { get; }

    string? EndCursor { get; }
}
#nullable restore
