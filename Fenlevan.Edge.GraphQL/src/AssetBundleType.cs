using System.CodeDom.Compiler;

namespace Fenlevan.Edge.GraphQL;

[GeneratedCode("StrawberryShake", "15.1.4.0")]
public enum AssetBundleType
{
    Shared,
    Site,
}
