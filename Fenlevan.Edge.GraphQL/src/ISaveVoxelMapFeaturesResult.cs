using System.CodeDom.Compiler;

#nullable enable

namespace Fenlevan.Edge.GraphQL;

[GeneratedCode("StrawberryShake", "15.1.4.0")]
public interface ISaveVoxelMapFeaturesResult
{
    ISaveVoxelMapFeatures_SaveVoxelMapFeatures SaveVoxelMapFeatures { get; }
}
#nullable restore
