using System.CodeDom.Compiler;
using System.Collections.Generic;

#nullable enable

namespace Fenlevan.Edge.GraphQL;

[GeneratedCode("StrawberryShake", "15.1.4.0")]
public interface IListSitesResult
{
    IListSites_Sites Sites { get; }
}
#nullable restore

#nullable enable

[GeneratedCode("StrawberryShake", "15.1.4.0")]
public interface IListSites_Sites
{
    IReadOnlyList<IListSites_Sites_Nodes> Nodes { get; }

    IListSites_Sites_PageInfo PageInfo { get; }
}
#nullable restore

#nullable enable

[GeneratedCode("StrawberryShake", "15.1.4.0")]
public interface IListSites_Sites_Nodes
{
    global::System.Guid Id { get; }

    string Name { get; }

    IListSites_Sites_Nodes_AssetBundle AssetBundle { get; }

    IReadOnlyList<IListSites_Sites_Nodes_VoxelMaps> VoxelMaps { get; }
}
#nullable restore

#nullable enable

[GeneratedCode("StrawberryShake", "15.1.4.0")]
public interface IListSites_Sites_Nodes_AssetBundle
{
    global::System.Guid Id { get; }

    AssetBundleType Type { get; }

    IListSites_Sites_Nodes_AssetBundle_Bundle Bundle { get; }
}
#nullable restore

#nullable enable

[GeneratedCode("StrawberryShake", "15.1.4.0")]
public interface IListSites_Sites_Nodes_AssetBundle_Bundle
{
    long? ContentLength { get; }

    string? ContentType { get; }

    string? ETag { get; }

    string Url { get; }
}
#nullable restore

#nullable enable

[GeneratedCode("StrawberryShake", "15.1.4.0")]
public interface IListSites_Sites_Nodes_VoxelMaps
{
    decimal DimensionResolution { get; }

    decimal HeadingResolution { get; }

    int Id { get; }

    global::System.TimeSpan DeleteThreshold { get; }
}
#nullable restore

#nullable enable

[GeneratedCode("StrawberryShake", "15.1.4.0")]
public interface IListSites_Sites_PageInfo
{
    bool HasNextPage { get; }

    string? EndCursor { get; }
}
#nullable restore
