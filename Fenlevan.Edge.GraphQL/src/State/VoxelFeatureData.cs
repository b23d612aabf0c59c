#nullable enable

using System;
using System.Collections.Generic;

namespace Fenlevan.Edge.GraphQL.State;

[System.CodeDom.Compiler.GeneratedCode("StrawberryShake", "15.1.4.0")]
public record SiteVoxelFeaturesConnectionData
{
    public SiteVoxelFeaturesConnectionData(string __typename, IReadOnlyList<VoxelFeatureData>? nodes = null, PageInfoData? pageInfo = null)
    {
        this.__typename = __typename ?? throw new ArgumentNullException(nameof(__typename));
        Nodes = nodes;
        PageInfo = pageInfo;
    }

    public string __typename { get; init; }

    public IReadOnlyList<VoxelFeatureData>? Nodes { get; init; }

    public PageInfoData? PageInfo { get; init; }
}

[System.CodeDom.Compiler.GeneratedCode("StrawberryShake", "15.1.4.0")]
public record VoxelFeatureData
{
    public VoxelFeatureData(string __typename, IReadOnlyList<double>? descriptor = null, bool? isDeleted = null, decimal? observerHeading = null, decimal? score = null, DateTime? timestamp = null, decimal? x = null, decimal? y = null, decimal? z = null)
    {
        this.__typename = __typename ?? throw new ArgumentNullException(nameof(__typename));
        Descriptor = descriptor;
        IsDeleted = isDeleted;
        ObserverHeading = observerHeading;
        Score = score;
        Timestamp = timestamp;
        X = x;
        Y = y;
        Z = z;
    }

    public string __typename { get; init; }

    public IReadOnlyList<double>? Descriptor { get; init; }

    public bool? IsDeleted { get; init; }

    public decimal? ObserverHeading { get; init; }

    public decimal? Score { get; init; }

    public DateTime? Timestamp { get; init; }

    public decimal? X { get; init; }

    public decimal? Y { get; init; }

    public decimal? Z { get; init; }
}
