using System.CodeDom.Compiler;
using System.Collections.Generic;

#nullable enable

namespace Fenlevan.Edge.GraphQL;

[GeneratedCode("StrawberryShake", "15.1.4.0")]
public interface IListSiteVoxelFeaturesResult
{
    IListSiteVoxelFeatures_SiteVoxelFeatures SiteVoxelFeatures { get; }
}
#nullable restore

#nullable enable

[GeneratedCode("StrawberryShake", "15.1.4.0")]
public interface IListSiteVoxelFeatures_SiteVoxelFeatures
{
    IReadOnlyList<IListSiteVoxelFeatures_SiteVoxelFeatures_Nodes> Nodes { get; }

    IListSiteVoxelFeatures_SiteVoxelFeatures_PageInfo PageInfo { get; }
}
#nullable restore

#nullable enable

[GeneratedCode("StrawberryShake", "15.1.4.0")]
public interface IListSiteVoxelFeatures_SiteVoxelFeatures_Nodes
{
    IReadOnlyList<double> Descriptor { get; }

    bool IsDeleted { get; }

    decimal ObserverHeading { get; }

    decimal Score { get; }

    global::System.DateTime Timestamp { get; }

    decimal X { get; }

    decimal Y { get; }

    decimal Z { get; }
}
#nullable restore

#nullable enable

[GeneratedCode("StrawberryShake", "15.1.4.0")]
public interface IListSiteVoxelFeatures_SiteVoxelFeatures_PageInfo
{
    string? EndCursor { get; }

    bool HasNextPage { get; }
}
#nullable restore
