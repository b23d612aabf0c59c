/*
 * Holds one customer entry as an immutable record with a required __typename string, an optional
 * Guid? Id and an optional string Name. Values come in through the constructor or the init
 * accessors. A with expression copies the record through the protected copy constructor and then
 * applies its own init assignments. Equals, GetHashCode, PrintMembers and the copy constructor
 * each walk the same three backing fields, so a field added to one must be added to all four.
 */
using System;
using System.Collections.Generic;
using StrawberryShake;

namespace Fenlevan.Edge.GraphQL.State;

[global::System.CodeDom.Compiler.GeneratedCodeAttribute("StrawberryShake", "15.1.4.0")]
public record CustomerData
{
    private readonly string _Typename;
    private readonly Guid? _Id;
    private readonly string _Name;
    /// <summary>
    /// Returns the exact record type; Equals requires it to match on both sides, so an instance of
    /// a derived record, which overrides this, never equals a plain CustomerData.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("StrawberryShake", "15.1.4.0")]
    protected virtual global::System.Type EqualityContract
        => typeof(CustomerData);

    // Constructors
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("StrawberryShake", "15.1.4.0")]
    public CustomerData(
        global::System.String __typename,
        global::System.Guid? id = null,
        global::System.String name = null)
    {
        // Only __typename is required, so new CustomerData("Customer") is valid and leaves Id and
        // Name null.
        if (__typename is null)
        {
            throw new global::System.ArgumentNullException(nameof(__typename));
        }

        this.__typename = __typename;
        Id = id;
        Name = name;
    }

    // Properties
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("StrawberryShake", "15.1.4.0")]
    public global::System.String __typename
    {
        get => _Typename;
        init => _Typename = value;
    }

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("StrawberryShake", "15.1.4.0")]
    public global::System.Guid? Id
    {
        get => _Id;
        init => _Id = value;
    }

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("StrawberryShake", "15.1.4.0")]
    public global::System.String Name
    {
        get => _Name;
        init => _Name = value;
    }

    /// <inheritdoc cref="object.ToString()" />
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("StrawberryShake", "15.1.4.0")]
    public override string ToString()
    {
        var builder = new global::System.Text.StringBuilder();
        builder.Append("CustomerData");
        builder.Append(" { ");
        // PrintMembers always returns true, so a space is added before the brace: __typename
        // "Customer", no Id and Name "North" give CustomerData { __typename = Customer, Id = ,
        // Name = North }.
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
        builder.Append(", Id = ");
        builder.Append(Id.ToString());
        builder.Append(", Name = ");
        builder.Append(Name);
        return true;
    }

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("StrawberryShake", "15.1.4.0")]
    public override int GetHashCode()
    {
        // Each step multiplies by -1521134295 and adds the next field's hash, with null giving 0;
        // seed 1 and a __typename hash of 2 give -1521134293.
        var hashCode = global::System.Collections.Generic.EqualityComparer<global::System.Type>.Default.GetHashCode(EqualityContract);
        hashCode = (hashCode * -1521134295) + global::System.Collections.Generic.EqualityComparer<global::System.String>.Default.GetHashCode(_Typename);
        hashCode = (hashCode * -1521134295) + global::System.Collections.Generic.EqualityComparer<global::System.Guid?>.Default.GetHashCode(_Id);
        hashCode = (hashCode * -1521134295) + global::System.Collections.Generic.EqualityComparer<global::System.String>.Default.GetHashCode(_Name);
        return hashCode;
    }

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("StrawberryShake", "15.1.4.0")]
    public virtual bool Equals(global::Fenlevan.Edge.GraphQL.State.CustomerData other)
        => ReferenceEquals(this, other)
            || (other is not null
                && EqualityContract == other.EqualityContract
                && global::System.Collections.Generic.EqualityComparer<global::System.String>.Default.Equals(_Typename, other._Typename)
                && global::System.Collections.Generic.EqualityComparer<global::System.Guid?>.Default.Equals(_Id, other._Id)
                && global::System.Collections.Generic.EqualityComparer<global::System.String>.Default.Equals(_Name, other._Name));

    // Copy Constructor
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("StrawberryShake", "15.1.4.0")]
    protected CustomerData(global::Fenlevan.Edge.GraphQL.State.CustomerData original)
    {
        // Copies the backing fields directly, without the constructor's null check on __typename.
        _Typename = original._Typename;
        _Id = original._Id;
        _Name = original._Name;
    }
}
