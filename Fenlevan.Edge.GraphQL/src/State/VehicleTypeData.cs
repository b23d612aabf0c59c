#nullable enable

using System;
using System.Collections.Generic;

namespace Fenlevan.Edge.GraphQL.State;

[System.CodeDom.Compiler.GeneratedCode("StrawberryShake", "15.1.4.0")]
public record VehicleTypesConnectionData
{
    public VehicleTypesConnectionData(string __typename, IReadOnlyList<VehicleTypeData>? nodes = null, PageInfoData? pageInfo = null)
    {
        this.__typename = __typename ?? throw new ArgumentNullException(nameof(__typename));
        Nodes = nodes;
        PageInfo = pageInfo;
    }

    public string __typename { get; init; }

    public IReadOnlyList<VehicleTypeData>? Nodes { get; init; }

    public PageInfoData? PageInfo { get; init; }
}

[System.CodeDom.Compiler.GeneratedCode("StrawberryShake", "15.1.4.0")]
public record VehicleTypeData
{
    public VehicleTypeData(string __typename, string? description = null, Guid? id = default, string? name = null, AssetBundleData? assetBundle = null)
    {
        this.__typename = __typename ?? throw new ArgumentNullException(nameof(__typename));
        Description = description;
        Id = id;
        Name = name;
        AssetBundle = assetBundle;
    }

    public string __typename { get; init; }

    public string? Description { get; init; }

    public Guid? Id { get; init; }

    public string? Name { get; init; }

    public AssetBundleData? AssetBundle { get; init; }
}
