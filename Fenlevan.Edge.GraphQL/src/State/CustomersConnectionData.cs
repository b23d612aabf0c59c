/*
 * Holds one page of customer results as an immutable record: a required __typename, an optional
 * read-only list of CustomerData nodes and an optional PageInfoData. A with expression copies it
 * through the protected copy constructor, which shares the same list and PageInfoData instances
 * with the original rather than cloning them. Equality, hashing and printing visit the three
 * fields in one fixed order. The Nodes list takes part only through its own Equals, GetHashCode
 * and ToString, never item by item.
 */
using System.Collections.Generic;
using StrawberryShake;

namespace Fenlevan.Edge.GraphQL.State;

[global::System.CodeDom.Compiler.GeneratedCodeAttribute("StrawberryShake", "15.1.4.0")]
public record CustomersConnectionData
{
    private readonly string _Typename;
    /// <summary>
    /// The list is stored as passed in, not copied, so the caller that built it still holds the
    /// same instance.
    /// </summary>
    private readonly IReadOnlyList<CustomerData> _Nodes;
    private readonly PageInfoData _PageInfo;
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("StrawberryShake", "15.1.4.0")]
    protected virtual global::System.Type EqualityContract
        => typeof(CustomersConnectionData);

    // Constructors
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("StrawberryShake", "15.1.4.0")]
    public CustomersConnectionData(
        global::System.String __typename,
        global::System.Collections.Generic.IReadOnlyList<global::Fenlevan.Edge.GraphQL.State.CustomerData> nodes = null,
        global::Fenlevan.Edge.GraphQL.State.PageInfoData pageInfo = null)
    {
        // A null __typename throws before anything is stored; nodes and pageInfo may be left null.
        if (__typename is null)
        {
            throw new global::System.ArgumentNullException(nameof(__typename));
        }

        this.__typename = __typename;
        Nodes = nodes;
        PageInfo = pageInfo;
    }

    // Properties
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("StrawberryShake", "15.1.4.0")]
    public global::System.String __typename
    {
        get => _Typename;
        init => _Typename = value;
    }

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("StrawberryShake", "15.1.4.0")]
    public global::System.Collections.Generic.IReadOnlyList<global::Fenlevan.Edge.GraphQL.State.CustomerData> Nodes
    {
        get => _Nodes;
        init => _Nodes = value;
    }

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("StrawberryShake", "15.1.4.0")]
    public global::Fenlevan.Edge.GraphQL.State.PageInfoData PageInfo
    {
        get => _PageInfo;
        init => _PageInfo = value;
    }

    /// <inheritdoc cref="object.ToString()" />
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("StrawberryShake", "15.1.4.0")]
    public override string ToString()
    {
        var builder = new global::System.Text.StringBuilder();
        builder.Append("CustomersConnectionData");
        builder.Append(" { ");
        if (PrintMembers(builder))
        {
            builder.Append(' ');
        }

        builder.Append('}');
        return builder.ToString();
    }

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("StrawberryShake", "15.1.4.0")]
    protected virtual bool PrintMembers(global::System.Text.StringBuilder builder)
    {
        // failsafe
        global::System.Runtime.CompilerServices.RuntimeHelpers.EnsureSufficientExecutionStack();
        
        builder.Append("__typename = ");
        builder.Append(__typename);
        builder.Append(", Nodes = ");
        // Append(object) writes the list's own ToString result, not its CustomerData items, and a
        // null Nodes or PageInfo appends nothing.
        builder.Append(Nodes);
        builder.Append(", PageInfo = ");
        builder.Append(PageInfo);
        return true;
    }

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("StrawberryShake", "15.1.4.0")]
    public override int GetHashCode()
    {
        var hashCode = global::System.Collections.Generic.EqualityComparer<global::System.Type>.Default.GetHashCode(EqualityContract);
        hashCode = (hashCode * -1521134295) + global::System.Collections.Generic.EqualityComparer<global::System.String>.Default.GetHashCode(_Typename);
        // The list is hashed as one object, so two separate lists holding equal customers can hash
        // differently unless the list type overrides GetHashCode.
        hashCode = (hashCode * -1521134295) + global::System.Collections.Generic.EqualityComparer<global::System.Collections.Generic.IReadOnlyList<global::Fenlevan.Edge.GraphQL.State.CustomerData>>.Default.GetHashCode(_Nodes);
        hashCode = (hashCode * -1521134295) + global::System.Collections.Generic.EqualityComparer<global::Fenlevan.Edge.GraphQL.State.PageInfoData>.Default.GetHashCode(_PageInfo);
        return hashCode;
    }

    /// <summary>
    /// Short-circuits on the same reference, then rejects null and a different runtime type, then
    /// compares fields in declaration order; Nodes compares only through the list's own Equals, not
    /// element by element.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("StrawberryShake", "15.1.4.0")]
    public virtual bool Equals(global::Fenlevan.Edge.GraphQL.State.CustomersConnectionData other)
        => ReferenceEquals(this, other)
            || (other is not null
                && EqualityContract == other.EqualityContract
                && global::System.Collections.Generic.EqualityComparer<global::System.String>.Default.Equals(_Typename, other._Typename)
                && global::System.Collections.Generic.EqualityComparer<global::System.Collections.Generic.IReadOnlyList<global::Fenlevan.Edge.GraphQL.State.CustomerData>>.Default.Equals(_Nodes, other._Nodes)
                && global::System.Collections.Generic.EqualityComparer<global::Fenlevan.Edge.GraphQL.State.PageInfoData>.Default.Equals(_PageInfo, other._PageInfo));

    // Copy Constructor
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("StrawberryShake", "15.1.4.0")]
    protected CustomersConnectionData(global::Fenlevan.Edge.GraphQL.State.CustomersConnectionData original)
    {
        _Typename = original._Typename;
        // Shallow copy: the new record points at the same Nodes list and PageInfoData as the
        // original.
        _Nodes = original._Nodes;
        _PageInfo = original._PageInfo;
    }
}
