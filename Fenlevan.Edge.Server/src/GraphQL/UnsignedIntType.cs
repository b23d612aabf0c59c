using HotChocolate.Language;

namespace Fenlevan.Edge.Server.GraphQL;

/// <summary>
/// The GraphQL scalar for uint, e.g. camera serial numbers.
/// </summary>
public class UnsignedIntType() : IntegerTypeBase<uint>("UnsignedInt", uint.MinValue, uint.MaxValue, BindingBehavior.Implicit)
{
    protected override uint ParseLiteral(IntValueNode valueSyntax) => valueSyntax.ToUInt32();

    protected override IntValueNode ParseValue(uint runtimeValue) => new(runtimeValue);
}
